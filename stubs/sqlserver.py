#!/usr/bin/env python3
"""Stand-in for SQL Server, not SQL Server: a small TDS server on 127.0.0.1 that answers the two
batches GetTables sends (sp_tables, sp_columns) from the tables of a CREATE TABLE script, held
in an in-memory sqlite3 database. Any other batch gets an error.
Usage: python3 stubs/sqlserver.py SCHEMA.sql [PORT]   (PORT defaults to 1433)"""
import re, socketserver, sqlite3, struct, sys

COLLATION = b'\x09\x04\xd0\x00\x34'


def name(s):
    return bytes([len(s)]) + s.encode('utf-16-le')


def done(status=0, rows=0):
    return b'\xfd' + struct.pack('<HHQ', status, 0, rows)


def result(columns, rows):
    out = b'\x81' + struct.pack('<H', len(columns))
    for column in columns:
        out += struct.pack('<IHBH', 0, 1, 0xE7, 8000) + COLLATION + name(column)
    for row in rows:
        out += b'\xd1'
        for value in row:
            if value is None:
                out += b'\xff\xff'
            else:
                data = str(value).encode('utf-16-le')
                out += struct.pack('<H', len(data)) + data
    return out + done(0x10, len(rows))


def error(message):
    body = struct.pack('<IBBH', 50000, 1, 16, len(message)) + message.encode('utf-16-le')
    body += name('stub') + name('') + struct.pack('<I', 1)
    return b'\xaa' + struct.pack('<H', len(body)) + body + done(2)


def answer(db, sql):
    if re.fullmatch(r"\s*sp_tables\s+null\s*,\s*'dbo'\s*", sql, re.I):
        rows = db.execute("select null, 'dbo', name, 'TABLE', null from sqlite_master"
                          " where type = 'table' and name not like 'sqlite%' order by name").fetchall()
        return result(['TABLE_QUALIFIER', 'TABLE_OWNER', 'TABLE_NAME', 'TABLE_TYPE', 'REMARKS'], rows)
    match = re.fullmatch(r"\s*sp_columns\s+N'((?:[^']|'')*)'\s*", sql, re.I)
    if not match:
        return error('The stand-in answers only sp_tables and sp_columns: ' + sql)
    table = match.group(1).replace("''", "'")
    rows = []
    for column, declared in db.execute('select name, type from pragma_table_info(?)', (table,)):
        type_name, size = re.fullmatch(r'(.*?)\s*(?:\((\d+)\))?', declared.lower()).groups()
        rows.append((None, 'dbo', table, column, None, type_name, None, size or 0))
    return result(['TABLE_QUALIFIER', 'TABLE_OWNER', 'TABLE_NAME', 'COLUMN_NAME',
                   'DATA_TYPE', 'TYPE_NAME', 'PRECISION', 'LENGTH'], rows)


class Handler(socketserver.StreamRequestHandler):
    def handle(self):
        db = sqlite3.connect(':memory:')
        db.executescript(SCHEMA)
        while True:
            kind, data = None, b''
            while True:
                header = self.rfile.read(8)
                if len(header) < 8:
                    return
                kind, data = header[0], data + self.rfile.read(struct.unpack('>H', header[2:4])[0] - 8)
                if header[1] & 1:
                    break
            if kind == 18:
                reply = struct.pack('>BHHBHHB', 0, 11, 6, 1, 17, 1, 0xFF) + bytes(6) + b'\x02'
            elif kind == 16:
                body = struct.pack('>BI', 1, 0x74000004) + name('stub') + bytes(4)
                reply = b'\xad' + struct.pack('<H', len(body)) + body + done()
            else:
                reply = answer(db, data[struct.unpack('<I', data[:4])[0]:].decode('utf-16-le'))
            for i in range(0, len(reply), 4088):
                chunk = reply[i:i + 4088]
                last = i + 4088 >= len(reply)
                self.wfile.write(struct.pack('>BBHHBB', 4, last, len(chunk) + 8, 0, 1, 0) + chunk)


if __name__ == '__main__':
    SCHEMA = open(sys.argv[1]).read()
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    socketserver.ThreadingTCPServer.daemon_threads = True
    server = socketserver.ThreadingTCPServer(('127.0.0.1', int(sys.argv[2]) if len(sys.argv) > 2 else 1433), Handler)
    server.serve_forever()
