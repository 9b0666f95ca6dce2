/*
 * Confirmation dialog for paying off the whole loan. It shows the remaining principal and saved
 * interest given by the caller and returns the user's choice only as its DialogResult.
 */
using System;
using System.Windows.Forms;

namespace LoanCalculator.Forms
{
    public class FrmSetPayOff : Form
    {
        /// <summary>
        /// 确认一次性还清
        /// </summary>
        public FrmSetPayOff(decimal remainCapital, decimal savedInterest)
        {
            InitializeComponent();

            // N2 adds group separators and two decimals, so 1234567.8 shows as 1,234,567.80.
            lblRemainCapital.Text = $"剩余本金：{remainCapital.ToString("N2")} 元";
            lblSavedInterest.Text = $"节省利息：{savedInterest.ToString("N2")} 元";
        }

        /// <summary>
        /// Setting DialogResult on a modal form closes it; Enter and Esc reach these handlers
        /// through AcceptButton and CancelButton.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) => DialogResult = DialogResult.Cancel;

        private void btnOK_Click(object sender, EventArgs e) => DialogResult = DialogResult.OK;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblRemainCapital = new System.Windows.Forms.Label();
            this.lblSavedInterest = new System.Windows.Forms.Label();
            this.lblConfirm = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblRemainCapital
            // 
            this.lblRemainCapital.AutoSize = true;
            this.lblRemainCapital.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lblRemainCapital.Location = new System.Drawing.Point(30, 30);
            this.lblRemainCapital.Name = "lblRemainCapital";
            this.lblRemainCapital.Size = new System.Drawing.Size(116, 16);
            this.lblRemainCapital.TabIndex = 2;
            this.lblRemainCapital.Text = "剩余本金：[值] 元";
            // 
            // lblSavedInterest
            // 
            this.lblSavedInterest.AutoSize = true;
            this.lblSavedInterest.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lblSavedInterest.Location = new System.Drawing.Point(30, 65);
            this.lblSavedInterest.Name = "lblSavedInterest";
            this.lblSavedInterest.Size = new System.Drawing.Size(116, 16);
            this.lblSavedInterest.TabIndex = 3;
            this.lblSavedInterest.Text = "节省利息：[值] 元";
            // 
            // lblConfirm
            // 
            this.lblConfirm.AutoSize = true;
            this.lblConfirm.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lblConfirm.Location = new System.Drawing.Point(30, 100);
            this.lblConfirm.Name = "lblConfirm";
            this.lblConfirm.Size = new System.Drawing.Size(200, 16);
            this.lblConfirm.TabIndex = 4;
            this.lblConfirm.Text = "确定要一次性还清剩余贷款吗？";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(150, 145);
            this.btnOK.Margin = new System.Windows.Forms.Padding(5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 30);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(250, 145);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmSetPayOff
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 195);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblConfirm);
            this.Controls.Add(this.lblSavedInterest);
            this.Controls.Add(this.lblRemainCapital);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSetPayOff";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "一次性还清";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// The two value labels keep their placeholder text until the constructor overwrites it.
        /// </summary>
        private System.Windows.Forms.Label lblRemainCapital;
        private System.Windows.Forms.Label lblSavedInterest;
        private System.Windows.Forms.Label lblConfirm;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
