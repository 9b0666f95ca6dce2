/*
 * Drives the loan parameters dialog by showing it, typing into its child controls found by name
 * and clicking its buttons. It then checks the dialog result and the config the dialog builds, for
 * a valid entry, an empty amount and the start with no saved settings.
 */
using System;
using System.IO;
using System.Windows.Forms;
using LoanCalculator.Forms;
using LoanCalculator.Model;
using Xunit;

namespace LoanCalculator.Tests
{
    public class ParametersDialogTests
    {
        [Fact]
        public void OkGivesTheEnteredLoanWithTermFromTheComboAndMethodCode()
        {
            using (var f = new FrmGeneralLoanParameters(new LoanConfiginfo { RepayMethod = 1, Loan = 1000000.00m, Rate = 4.050m }))
            {
                f.Show();
                // The decimals 1000000.00 and 4.050 are shown as 1000000 and 4.05, so the fields
                // drop trailing zeros.
                Assert.Equal(new[] { "1000000", "4.05" }, new[] { Find(f, "txtLoan").Text, Find(f, "txtRate").Text });
                var term = (ComboBox)Find(f, "cboTerm");
                var equalInstalments = (RadioButton)Find(f, "rtbRepayMethod1");
                // A config with RepayMethod 1 leaves this button unchecked, and clicking it makes
                // the resulting method code 0.
                Assert.False(equalInstalments.Checked);

                Find(f, "txtLoan").Text = "1000000";
                // Index 20 is expected to give a 20-year term, which is 240 months.
                term.SelectedIndex = 20;
                Find(f, "txtRate").Text = "4.9";
                Find(f, "txtYear").Text = "2024";
                Find(f, "txtMonth").Text = "3";
                equalInstalments.PerformClick();
                ((Button)Find(f, "btnOK")).PerformClick();

                Assert.Equal("20年(240个月)", term.Text);
                Assert.Equal("240", Find(f, "txtMonths").Text);
                Assert.Equal(DialogResult.OK, f.DialogResult);
                var cfg = f.NewConfigInfo;
                Assert.Equal(1000000m, cfg.Loan);
                Assert.Equal(20, cfg.Year);
                Assert.Equal(240, cfg.MonthCount);
                Assert.Equal(4.9m, cfg.Rate);
                // Year 2024 and month 3 become the first day of that month.
                Assert.Equal(new DateTime(2024, 3, 1), cfg.Date);
                Assert.Equal(0, cfg.RepayMethod);
            }
        }

        [Fact]
        public void EmptyAmountShowsTheDialogsMessageAndKeepsItOpen()
        {
            using (var f = new FrmGeneralLoanParameters(new LoanConfiginfo()))
            {
                f.Show();
                Find(f, "txtLoan").Text = "";
                var message = Ui.Message();
                ((Button)Find(f, "btnOK")).PerformClick();

                // The expected text joins the amount field's label with the error text.
                Assert.Equal("贷 款 总 金 额:输入错误，请重新输入！", message());
                Assert.Equal(DialogResult.None, f.DialogResult);
                Assert.True(f.Visible);
                Assert.Null(f.NewConfigInfo);
            }
        }

        [Fact]
        public void NewConfigStartsAtTheNewestFiveYearLpr()
        {
            // Without saved settings the dialog starts from a new config, whose rate is 0.
            string saved = Path.Combine(Application.StartupPath, "configs", typeof(LoanConfiginfo).FullName + ".json");
            // File.Delete does nothing when the file is absent, so a clean run still reaches the
            // constructor without saved settings.
            File.Delete(saved);
            using (var f = new FrmGeneralLoanParameters())
            {
                f.Show();

                // The field shows 3.5 even though the new config's rate is 0, so the dialog
                // supplies this rate itself.
                Assert.Equal("3.5", Find(f, "txtRate").Text);
            }
        }

        static Control Find(Form f, string name)
        {
            // The search includes nested controls, and a name with no match makes [0] throw, which
            // fails the test.
            return f.Controls.Find(name, true)[0];
        }
    }
}
