CREATE TABLE Product (ID int identity PRIMARY KEY, Name nvarchar(50), Created datetime);
CREATE TABLE Customer (CustomerID int identity PRIMARY KEY, Email varchar(100), Balance money);
