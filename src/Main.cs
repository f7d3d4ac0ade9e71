/*
 * Windows Forms window for browsing tables and viewing generated code. Clicking the connect button
 * reads the tables through GetTables and lists their names. Picking a name generates that table's
 * class with GenerationARCode and shows the result in a read-only-looking multiline box. The
 * GetTables instance made on connect is kept and reused by the selection handler, so tables can
 * only be chosen after a connect.
 */
using System;
using System.Windows.Forms;

namespace AutoGenerationCode
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public class Main : Form
    {
        private TextBox connectionText = new TextBox();

        private TextBox nameSpaceText = new TextBox();

        private ListBox tableList = new ListBox();

        private TextBox codeText = new TextBox();

        private GetTables getTables;

        public Main()
        {
            Text = "AutoGenerationCode";
            // The client area is 800 by 560, and every control below is placed at absolute pixel
            // bounds inside it.
            SetClientSizeCore(800, 560);
            Add(new Label(), "连接字符串", 10, 14, 80, 20);
            Add(connectionText, "", 90, 10, 600, 24);
            Add(new Button(), "连接", 700, 9, 90, 26).Click += Connect_Click;
            Add(new Label(), "命名空间", 10, 44, 80, 20);
            Add(nameSpaceText, "Model", 90, 40, 600, 24);
            Add(tableList, "", 10, 74, 180, 476).SelectedIndexChanged += TableList_SelectedIndexChanged;
            codeText.Multiline = true;
            codeText.ScrollBars = ScrollBars.Both;
            codeText.WordWrap = false;
            Add(codeText, "", 200, 74, 590, 476);
        }

        /// <summary>
        /// Returns the same control typed as T, so callers can attach an event handler in the same
        /// expression.
        /// </summary>
        private T Add<T>(T control, string text, int x, int y, int width, int height) where T : Control
        {
            control.Text = text;
            control.SetBounds(x, y, width, height);
            Controls.Add(control);

            return control;
        }

        /// <summary>
        /// 连接数据库，列出表
        /// </summary>
        private void Connect_Click(object sender, EventArgs e)
        {
            // Each click replaces the previous GetTables and refills the list; only the dictionary
            // keys, the table names, are shown.
            getTables = new GetTables(connectionText.Text);
            tableList.Items.Clear();
            foreach (string table in getTables.TableViewCollection().Keys)
            {
                tableList.Items.Add(table);
            }
        }

        /// <summary>
        /// 选择表，生成代码
        /// </summary>
        private void TableList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing or refilling the list can raise this event with nothing selected, hence the
            // null check.
            if (tableList.SelectedItem != null)
            {
                string table = tableList.SelectedItem.ToString();
                // The namespace is read at selection time, defaulting to "Model", and a new
                // generator is made for each selection.
                codeText.Text = new GenerationARCode().GreateCode(nameSpaceText.Text, table, getTables.ColumnsCollection(table));
            }
        }
    }
}
