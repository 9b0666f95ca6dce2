using System;
using System.Windows.Forms;
using LoanCalculator.Model;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Newtonsoft.Json;
namespace LoanCalculator.Forms
{
    public partial class FrmProfessionalLoan : Form
    {

        private void LvMonths_Resize(object sender, EventArgs e)
        {
            // Runs on every resize of the list, so the column widths follow it.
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
