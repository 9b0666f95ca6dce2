/*
 * Modal dialog that shows an annual rate for editing and hands back a checked value. The
 * constructor puts the current rate into the box. OK parses the box into LoanRate and closes with
 * DialogResult.OK. Cancel or Esc close without touching LoanRate, so callers must check the result
 * before reading it.
 */
using System;
using System.Windows.Forms;
using LoanCalculator.Utils;

namespace LoanCalculator.Forms
{
    public class FrmSetRate : Form
    {
        /// <summary>
        /// 新的年利率（百分数，如 4.9 表示 4.9%）
        /// </summary>
        public decimal LoanRate { get; private set; }

        /// <summary>
        /// 设置利率
        /// </summary>
        public FrmSetRate(decimal rate)
        {
            InitializeComponent();
            txtRate.Tag = "利率";
            // Only the display text is trimmed. LoanRate itself stays at its default until OK
            // succeeds.
            txtRate.Text = Common.TrimExtraZeros(rate.ToString());
        }

        private void btnCancel_Click(object sender, EventArgs e) => DialogResult = DialogResult.Cancel;

        // A parse error is shown in a message box and the dialog stays open.
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Enter also reaches this handler through AcceptButton. LoanRate is assigned
                // before DialogResult, so a caller never sees OK with an old rate. If parsing
                // throws, neither LoanRate nor DialogResult is set.
                LoanRate = ParameterParser.Decimal(txtRate, 0, 100);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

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
            this.lblRate = new System.Windows.Forms.Label();
            this.txtRate = new System.Windows.Forms.TextBox();
            this.lblRatePercent = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblRate
            // 
            this.lblRate.AutoSize = true;
            this.lblRate.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lblRate.Location = new System.Drawing.Point(30, 33);
            this.lblRate.Name = "lblRate";
            this.lblRate.Size = new System.Drawing.Size(72, 16);
            this.lblRate.TabIndex = 3;
            this.lblRate.Text = "年利率:";
            // 
            // txtRate
            // 
            this.txtRate.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.txtRate.Location = new System.Drawing.Point(110, 29);
            this.txtRate.MaxLength = 10;
            this.txtRate.Name = "txtRate";
            this.txtRate.Size = new System.Drawing.Size(150, 26);
            this.txtRate.TabIndex = 0;
            // 
            // lblRatePercent
            // 
            this.lblRatePercent.AutoSize = true;
            this.lblRatePercent.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lblRatePercent.Location = new System.Drawing.Point(266, 33);
            this.lblRatePercent.Name = "lblRatePercent";
            this.lblRatePercent.Size = new System.Drawing.Size(16, 16);
            this.lblRatePercent.TabIndex = 4;
            this.lblRatePercent.Text = "%";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(100, 80);
            this.btnOK.Margin = new System.Windows.Forms.Padding(5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 30);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(200, 80);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmSetRate
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(310, 130);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblRatePercent);
            this.Controls.Add(this.txtRate);
            this.Controls.Add(this.lblRate);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSetRate";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设置利率";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblRate;
        private System.Windows.Forms.TextBox txtRate;
        private System.Windows.Forms.Label lblRatePercent;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
