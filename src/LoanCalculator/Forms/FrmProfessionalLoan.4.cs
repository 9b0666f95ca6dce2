using System;
using System.Windows.Forms;
using LoanCalculator.Model;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using LoanCalculator.Properties;
using Newtonsoft.Json;
namespace LoanCalculator.Forms
{
    public partial class FrmProfessionalLoan : Form
    {

        /// <summary>
        /// Only checks the schedule and changes nothing. It throws on the first paid period whose
        /// paid principal differs from its scheduled principal, so any later mismatches go
        /// unreported.
        /// </summary>
        private void SyncAndValidatePrincipalPaidAtEarlyRepayment()
        {
            foreach (ListViewItem listItem in listViewPaymentPlan.Items)
            {
                // Rows whose Tag is null or not a MonthlyPaymentInfo are skipped.
                if (listItem.Tag is MonthlyPaymentInfo monthPayment)
                {
                    // Unpaid periods are never checked.
                    if (monthPayment.IsHavePaid && monthPayment.PrincipalPaid != monthPayment.Principal)
                    {
                        // 发现不一致数据，创建格式化字符串
                        throw new Exception(string.Format("pc206cc7e-6345-4bf0-a179-is35a5c78e64.\n\npc36b3113-15a4-4d08-a1e2-1739bb42c66d：{0}\npcdc3c853-89b2-4b3a-a7da-5cb64904003b：{1}\npfco0a187-aa42-44ca-b3e0-7334a2690bf9：{2}",
                            monthPayment.Period,
                            monthPayment.PrincipalPaid,
                            monthPayment.Principal));
                    }
                }
            }
        }

        private void FrmProfessionalLoan_Paint(object sender, EventArgs e)
        {
            // Runs on every redraw, so the column widths follow each resize.
            Invoke(new Action(UpdateListViewColumnWidths));
        }

        #region Member Variables

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null when the designer created no components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
