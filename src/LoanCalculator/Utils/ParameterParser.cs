/*
 * Reads numbers typed into text boxes after trimming and removing commas, and enforces inclusive
 * bounds; on bad input it selects and focuses the box, then throws an exception whose message
 * starts with the box's Tag text.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace LoanCalculator.Utils
{
    public class ParameterParser
    {
        public static decimal Decimal(TextBox txtBox, decimal minmum=0, decimal maximum=100000000000) {
            var tag = txtBox.Tag as string;
            decimal value;
            string text = txtBox.Text.Trim();
            // Commas are removed, so input like 1,200.50 parses as 1200.50.
            text = Regex.Replace(text, ",", "");
            if (decimal.TryParse(text, out value)== false) {
                txtBox.SelectAll();
                txtBox.Focus();
                throw new Exception(tag + "输入错误，请重新输入！");
            }
            // The range check runs on the value after Common.LoanRound to two places, so the
            // rounded value is what gets compared and returned.
            value = Common.LoanRound(value, 2);
            if (value < minmum || value > maximum) {
                txtBox.SelectAll();
                txtBox.Focus();
                throw new Exception(tag + "输入错误，请重新输入！");
            }
            return value;
        }

        /// <summary>
        /// Same steps as Decimal but with no rounding, and both bounds must be passed.
        /// </summary>
        public static int Int(TextBox txtBox, int minmum, int maximum)
        {
            var tag = txtBox.Tag as string;
            int value;
            var text = txtBox.Text.Trim();
            bool isIntHas;

            text = Regex.Replace(text, ",", "");

            isIntHas = int.TryParse(text, out value);
            if(!isIntHas)
            {
                txtBox.SelectAll();
                txtBox.Focus();
                throw new Exception(tag + "输入错误，请重新输入！");
            }
            if ((value < minmum) || (value > maximum))
            {
                txtBox.SelectAll();
                txtBox.Focus();
                throw new Exception(tag + "输入错误，请重新输入！");
            }
            return value;
        }

    }
}
