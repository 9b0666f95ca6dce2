/*
 * Handles two actions on the month the user has selected in lvMonths: switching the repayment
 * method from that month on, and paying off the loan at that month. Both call CheckSelected before
 * reading SelectedItems[0] and stop if their dialog does not return OK. Each row's Tag holds its
 * MonthlyPaymentInfo; rows are changed in place and redrawn through SetLVItem. Both actions finish
 * with SaveScheme(null) and UpdateInterestSummary.
 */
using System;
using System.Windows.Forms;
using LoanCalculator.Model;

namespace LoanCalculator.Forms
{
    public partial class FrmProfessionalLoan : Form
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SwitchRepayMethod()
        {
            CheckSelected();
            ListViewItem selectedItem = lvMonths.SelectedItems[0];
            MonthlyPaymentInfo selectedInfo = selectedItem.Tag as MonthlyPaymentInfo;
            using FrmSetRepayMethod dialog = new FrmSetRepayMethod(selectedInfo.RepayMethod);
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The new method is the opposite of the selected month's current one: 1 becomes 0, and
            // any other value becomes 1.
            int repayMethod = selectedInfo.RepayMethod == 1 ? 0 : 1;
            Refresh();

            int index = selectedItem.Index;
            // Months before the selected one are marked Locked and redrawn.
            for (int i = 0; i < index; i++)
            {
                ListViewItem paidItem = lvMonths.Items[i];
                MonthlyPaymentInfo paidInfo = paidItem.Tag as MonthlyPaymentInfo;
                paidInfo.Locked = true;
                SetLVItem(paidItem, paidInfo);
            }

            // Method 0 uses a level payment from GetPayment, so principal is what is left after
            // interest; method 1 uses level principal, so the payment falls as the balance falls.
            if (repayMethod == 0)
            {
                decimal? remainCapital = null;
                for (; index < lvMonths.Items.Count; index++)
                {
                    ListViewItem item = lvMonths.Items[index];
                    MonthlyPaymentInfo info = item.Tag as MonthlyPaymentInfo;
                    if (!remainCapital.HasValue)
                    {
                        // Capital plus RemainCapital of the selected month is the balance before
                        // that month's principal is paid, so the schedule is rebuilt from the
                        // start of that month.
                        remainCapital = selectedInfo.Capital + selectedInfo.RemainCapital;
                    }

                    // RemainMonths appears not to count the current month, so one is added to
                    // include it in the spread.
                    int months = info.RemainMonths + 1;
                    decimal rate = info.Rate;
                    decimal monthlyRate = rate / 100m / 12m;
                    decimal payment = GetPayment(remainCapital.Value, months, rate);
                    decimal interest = remainCapital.Value * monthlyRate;
                    decimal capital = payment - interest;
                    remainCapital = remainCapital - capital;

                    info.RepayMethod = repayMethod;
                    info.Payment = payment;
                    info.Capital = capital;
                    info.Interest = interest;
                    info.RemainCapital = remainCapital.Value;
                    SetLVItem(item, info);
                }
            }
            else
            {
                decimal? remainCapital = null;
                for (; index < lvMonths.Items.Count; index++)
                {
                    ListViewItem item = lvMonths.Items[index];
                    MonthlyPaymentInfo info = item.Tag as MonthlyPaymentInfo;
                    if (!remainCapital.HasValue)
                    {
                        remainCapital = selectedInfo.Capital + selectedInfo.RemainCapital;
                    }

                    int months = info.RemainMonths + 1;
                    decimal rate = info.Rate;
                    decimal monthlyRate = rate / 100m / 12m;
                    // For example, a balance of 120000 over 120 months at a rate of 4.8 gives a
                    // monthly rate of 0.004, so capital is 1000, interest 480, payment 1480, and
                    // 119000 carries to the next row.
                    decimal capital = remainCapital.Value / months;
                    decimal interest = remainCapital.Value * monthlyRate;
                    decimal payment = capital + interest;
                    remainCapital = remainCapital - capital;

                    info.RepayMethod = repayMethod;
                    info.Payment = payment;
                    info.Capital = capital;
                    info.Interest = interest;
                    info.RemainCapital = remainCapital.Value;
                    SetLVItem(item, info);
                }
            }

            selectedItem.EnsureVisible();
            SaveScheme(null);
            UpdateInterestSummary(lvMonths, toolStripStatusLabel1);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PayOff()
        {
            CheckSelected();
            ListViewItem selectedItem = lvMonths.SelectedItems[0];
            MonthlyPaymentInfo selectedInfo = selectedItem.Tag as MonthlyPaymentInfo;

            decimal savedInterest = 0m;
            // Interest from every month after the selected one is added up and shown in the dialog
            // as the interest saved.
            for (int i = selectedItem.Index + 1; i < lvMonths.Items.Count; i++)
            {
                MonthlyPaymentInfo info = lvMonths.Items[i].Tag as MonthlyPaymentInfo;
                savedInterest = savedInterest + info.Interest;
            }

            using FrmSetPayOff dialog = new FrmSetPayOff(selectedInfo.RemainCapital, savedInterest);
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            Refresh();
            // Rows are removed from the end backwards so the indexes still to be removed do not
            // shift.
            for (int i = lvMonths.Items.Count - 1; i > selectedItem.Index; i--)
            {
                lvMonths.Items.RemoveAt(i);
            }

            // The whole remaining balance is recorded as this month's prepayment, and the
            // after-prepayment balance and months are set to zero to close the loan.
            selectedInfo.PrepayAmount = selectedInfo.RemainCapital;
            selectedInfo.Remarks = "";
            selectedInfo.RemainCapitalAP = 0m;
            selectedInfo.RemainMonthsAP = 0;
            SetLVItem(selectedItem, selectedInfo);

            lvMonths.Refresh();
            lvMonths.Focus();
            SaveScheme(null);
            UpdateInterestSummary(lvMonths, toolStripStatusLabel1);
        }
    }
}
