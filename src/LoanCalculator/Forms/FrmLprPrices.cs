/*
 * Shows stored rate records (a date with a 1-year and a 5-year rate) from LprsConfigMgr.Get in a
 * list view grouped by year, sorted newest or oldest first. Users can export the rows shown to
 * Excel or tab-separated text, or refresh the store from web pages. RefreshlistView1 is the only
 * place that rebuilds the list items, and both exporters read the LprInfo kept in each item's Tag,
 * so exports follow the current display order. btnSynData_Click tries sources in random order
 * through SaveFromSource, which saves only when a page yields more than 70 matches, and then
 * reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using LoanCalculator.Utils;
using LoanCalculator.ExcelLord;
using FDJSQ2026.Model;

namespace LoanCalculator.Forms
{
    public partial class FrmLprPrices : Form
    {
        public FrmLprPrices()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets up the list as a three-column detail grid with one group header per year. It must
        /// run exactly once before RefreshlistView1, because columns are only added here and a
        /// second call would add duplicates. Each column is a third of the list width minus 10, so
        /// a width of 846 gives 272.
        /// </summary>
        void InitCtrls()
        {
            listView1.View = View.Details;
            listView1.HideSelection = false;
            listView1.FullRowSelect = true;

            listView1.ShowGroups = true;

            int w = listView1.Width / 3 - 10;

            listView1.Columns.Add("日期", w, HorizontalAlignment.Left);
            listView1.Columns.Add("1年期", w, HorizontalAlignment.Right);
            listView1.Columns.Add("5年期以上", w, HorizontalAlignment.Right);
        }

        /// <summary>
        /// InitCtrls has to run before the first fill so the items have columns. The sort buttons
        /// do not reorder existing items; each click reloads and rebuilds the whole list from the
        /// store.
        /// </summary>
        private void FrmLprPrices_Load(object sender, EventArgs e)
        {
            InitCtrls();

            RefreshlistView1(true);

            btnSortDesc.Click += delegate
            {
                RefreshlistView1(true);
            };

            btnSortAsc.Click += delegate
            {
                RefreshlistView1(false);
            };

            // Each key becomes the text of a menu item in the data-source dropdown, so keys must
            // be unique because Dictionary.Add throws on a duplicate.
            Dictionary<string, string> links = new Dictionary<string, string>();

            #region 注意不要破坏格式
            links.Add("中国人民银行", "http://www.pbc.gov.cn/zhengcehuobisi/125207/125213/125431/index.html");
            links.Add("中国人民银行,调解公示", "http://light.pbc.gov.cn/tatg/index.html");
            links.Add("最低存贷款利率调整", "http://www.pbc.gov.cn/zhengcehuobisi/125207/125213/2365752/index.html");
            #endregion

            foreach (var item in links.Keys)
            {
                #region 注意不要破坏格式
                ToolStripMenuItem tsm = new ToolStripMenuItem();
                tsm.Text = item;
                // url is declared inside the loop body, so each click handler captures its own
                // address rather than the last one.
                string url = links[item];

                toolStripDropDownButton1.DropDownItems.Add(tsm);

                tsm.Click += delegate
                {
                    Common.OpenWebPage(url);
                };
                #endregion
            }

            // The export handlers are attached here instead of in InitializeComponent, so this
            // method must run only once or each export would run twice.
            saveExcelMenuItem.Click += saveExcelMenuItem_Click;
            saveTextMenuItem.Click += saveTextMenuItem_Click;
        }

        /// <summary>
        /// Creates one group per distinct year, in the order years first appear in prices, so the
        /// group order follows the chosen sort. A group is built for every item, but only the first
        /// one for each year is kept; dates in 2020, 2020 and 2019 give the groups "2020年" then
        /// "2019年".
        /// </summary>
        static Dictionary<int, ListViewGroup> CreateGroups(List<LprInfo> prices, ListView listView)
        {
            listView.Groups.Clear();

            var groups = new Dictionary<int, ListViewGroup>();

            foreach (var item in prices)
            {
                string header = string.Format("{0}年", item.Date.Year);
                var group = new ListViewGroup() { Header = header, HeaderAlignment = HorizontalAlignment.Left };

                if (!groups.ContainsKey(item.Date.Year))
                {
                    groups.Add(item.Date.Year, group);
                    listView.Groups.Add(group);
                }
            }

            return groups;
        }

        /// <summary>
        /// Reads from the store on every call, so it also shows data just saved by a sync. Swapping
        /// p1 and p2 in the comparison gives newest first; the default is oldest first.
        /// </summary>
        void RefreshlistView1(bool newestFirst = false)
        {
            List<LprInfo> prices = LprsConfigMgr.Get();

            listView1.Items.Clear();
            listView1.Groups.Clear();

            if (newestFirst)
            {
                prices.Sort((p1, p2) => p2.Date.CompareTo(p1.Date));
            }
            else
            {
                prices.Sort((p1, p2) => p1.Date.CompareTo(p2.Date));
            }

            Dictionary<int, ListViewGroup> groups = CreateGroups(prices, listView1);

            foreach (var item in prices)
            {
                var listItem = new ListViewItem();
                listItem.Tag = item;
                // This lookup cannot miss, because CreateGroups built its map from this same list.
                listItem.Group = groups[item.Date.Year];
                listItem.Text = item.Date.ToString("yyyy-MM-dd");
                // The two-decimal text is only for display (4.2 shows as "4.20%"); the exporters
                // use the unrounded values from Tag.
                listItem.SubItems.Add(item.Rate1.ToString("0.00") + "%");
                listItem.SubItems.Add(item.Rate5.ToString("0.00") + "%");

                listView1.Items.Add(listItem);
            }
        }

        /// <summary>
        /// Cancelling the dialog writes nothing. The columns are typed DateTime and decimal, so the
        /// sheet gets real dates and numbers rather than the display strings.
        /// </summary>
        private void saveExcelMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.DefaultExt = "xlsx";
            dialog.Filter = "Excel 文件|*.xlsx";

            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            DataTable table = new DataTable();

            DataColumn column = new DataColumn();
            column.ColumnName = "日期";
            column.Caption = "日期";
            column.DataType = typeof(DateTime);
            table.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "1年期";
            column.Caption = "1年期";
            column.DataType = typeof(decimal);
            table.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "5年期以上";
            column.Caption = "5年期以上";
            column.DataType = typeof(decimal);
            table.Columns.Add(column);

            // Every item must carry an LprInfo in Tag, as RefreshlistView1 sets it; rows follow
            // the current display order.
            foreach (ListViewItem listItem in listView1.Items)
            {
                LprInfo item = listItem.Tag as LprInfo;
                DataRow row = table.NewRow();
                row["日期"] = item.Date;
                row["1年期"] = item.Rate1;
                row["5年期以上"] = item.Rate5;
                table.Rows.Add(row);
            }

            DataTable2Excel.ExportToExcel(table, dialog.FileName, "LPR", true);
        }

        /// <summary>
        /// Converts percentages to fractions with four decimals, so 4.85 is written as 0.0485,
        /// under a tab-separated header line.
        /// </summary>
        private void saveTextMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.DefaultExt = "txt";
            dialog.Filter = "文本文件|*.txt";

            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            List<string> lines = new List<string>();
            lines.Add("日期\t1年期\t5年期以上");

            foreach (ListViewItem listItem in listView1.Items)
            {
                LprInfo item = listItem.Tag as LprInfo;
                DateTime date = item.Date;
                string dateText = date.ToString("yyyy-MM-dd");
                decimal rate = item.Rate1 / 100;
                string rate1Text = rate.ToString("0.0000");
                rate = item.Rate5 / 100;
                string rate5Text = rate.ToString("0.0000");
                lines.Add(string.Concat(new string[] { dateText, "\t", rate1Text, "\t", rate5Text }));
            }

            // Creates the chosen file or overwrites it if it exists.
            File.WriteAllLines(dialog.FileName, lines, Encoding.UTF8);
        }

        /// <summary>
        /// Disables every top-level control and shows a wait cursor while the downloads block the
        /// UI thread. The finally block turns them back on even when an exception is shown.
        /// </summary>
        private void btnSynData_Click(object sender, EventArgs e)
        {
            try
            {
                var ctrls = (from o in this.Controls.Cast<Control>() select o).ToList();
                ctrls.ForEach(o => o.Enabled = false);
                this.Cursor = Cursors.WaitCursor;

                #region
                List<string> data = new List<string>();
                data.Add("https://lpr-source1.example/lpr.html");
                data.Add("https://lpr-source2.example/lpr.html");
                data.Add("https://lpr-source3.example/lpr.html");
                data.Add("https://lpr-source4.example/lpr.html");
                data.Add("https://lpr-source5.example/lpr.html");
                data.Add("https://lpr-source6.example/lpr.html");
                data.Add("https://lpr-source7.example/lpr.html");
                data.Add("https://lpr-source8.example/lpr.html");
                data.Add("https://lpr-source9.example/lpr.html");
                // Sources are tried in random order, and the loop stops at the first one
                // SaveFromSource accepts, so at most one source is saved per click.
                Common.Shuffle<string>(data);
                var saved = false;

                foreach (var item in data)
                {
                    if (SaveFromSource(item))
                    {
                        saved = true;
                        break;
                    }
                }

                // The list is reloaded only after a successful save; on failure it is left as it
                // was.
                if (saved)
                {
                    RefreshlistView1(true);
                    MessageBox.Show("更新成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("更新失败，尝试以下方式获取：\r\n\r\n1. 点击保存数据到，获取保存文件；\r\n2. 点击自动采集数据按钮采集网站数据。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                #endregion

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                var ctrls = (from o in this.Controls.Cast<Control>() select o).ToList();
                ctrls.ForEach(o => o.Enabled = true);
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Downloads one page and turns each date with its two following rates into a line for
        /// LprsConfigMgr.Save. Any exception, such as a download failure or a number too large for
        /// int.Parse, returns false instead of propagating.
        /// </summary>
        static bool SaveFromSource(string url)
        {
            try
            {
                int y;
                int m;
                int d;
                decimal r1;
                decimal r5;

                string html = Common.GetHtmlSource(url, 1000);
                // Each match is a date such as 2019-8-20 followed lazily by the next two numbers
                // with a decimal point; whole numbers such as 4 are skipped. Matches do not
                // overlap, so rates used by one match cannot start the next.
                string strRegex = @"(?<Year>\d{4})-(?<Month>\d{1,2})-(?<Day>\d{1,2})[\s\S]*?(?<Rate1>\d+\.\d+)[\s\S]*?(?<Rate5>\d+\.\d+)";
                Regex regex = new Regex(strRegex);
                MatchCollection matches = regex.Matches(html);
                var list = new List<string>();

                foreach (Match match in matches)
                {
                    y = int.Parse(match.Groups["Year"].Value);
                    m = int.Parse(match.Groups["Month"].Value);
                    d = int.Parse(match.Groups["Day"].Value);
                    r1 = decimal.Parse(match.Groups["Rate1"].Value);
                    r5 = decimal.Parse(match.Groups["Rate5"].Value);
                    // Written as LprsConfigMgr.Get reads it, e.g. 2019-8-20 with 4.25 and 4.85
                    // becomes "2019-08-20 4.25 4.85".
                    list.Add(string.Format("{0}-{1:00}-{2:00} {3} {4}", y, m, d, r1, r5));
                }

                // Only more than 70 extracted rows count as a usable page: 71 rows are saved,
                // while 70 are not passed to Save, and the next source is tried.
                if (list.Count > 70)
                {
                    LprsConfigMgr.Save(list.ToArray());
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }
    }
}
