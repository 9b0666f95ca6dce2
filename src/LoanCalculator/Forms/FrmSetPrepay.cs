/*
 * Dialog that asks how much to prepay and whether to keep the monthly payment and shorten the
 * term, or keep the term and lower the payment. It prefills both from the saved prepay config on
 * load and validates the amount on OK. It then saves the new choice back to the config and only
 * then closes with OK, so callers read PrepayAmount and IsShortenTerm after a DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using LoanCalculator.Configs;
using LoanCalculator.Utils;

namespace LoanCalculator.Forms
{
    public class FrmSetPrepay : Form
    {
        /// <summary>
        /// 提前还款金额（可大于剩余本金，表示一次性还清）
        /// </summary>
        public decimal PrepayAmount { get; private set; }

        /// <summary>
        /// 是否月供不变、缩短年限
        /// </summary>
        public bool IsShortenTerm { get; private set; }

        /// <summary>
        /// 设置提前还款
        /// </summary>
        public FrmSetPrepay(decimal reAmount, int remainMonths)
        {
            InitializeComponent();

            lblReAmount.Text = $"剩余本金：{reAmount.ToString("N2")} 元";
            lblRemainMonths.Text = $"剩余期数：{remainMonths} 个月";
        }

        /// <summary>
        /// Load runs after the constructor, so the saved values replace the designer defaults while
        /// the constructor's label text stays.
        /// </summary>
        private void FrmSetPrepay_Load(object sender, EventArgs e)
        {
            txtPrepayAmount.Tag = "提前还款金额";

            // The last choice is kept in the config; keeping the payment means shortening the term.
            var cfg = CfgsHelper.Get<PrepayConfigInfo>(new PrepayConfigInfo(), null);
            txtPrepayAmount.Text = cfg.PrepayAmount.ToString();
            // Both radio buttons are set explicitly so exactly one matches KeepPayment.
            rbShortenTerm.Checked = cfg.KeepPayment;
            rbKeepTerm.Checked = !cfg.KeepPayment;
        }

        private void btnCancel_Click(object sender, EventArgs e) => DialogResult = DialogResult.Cancel;

        /// <summary>
        /// Any exception from parsing or saving is shown in a message box and the dialog stays
        /// open, because DialogResult is only set after every step succeeds.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The parser rounds to two places, so the minimum 0.01 means "greater than zero".
                PrepayAmount = ParameterParser.Decimal(txtPrepayAmount, 0.01m, 100000000000);
                IsShortenTerm = rbShortenTerm.Checked;

                // Both properties are already set when the config is saved. The save happens only
                // after the amount parses, so a rejected amount never replaces the stored one. A
                // failed save leaves the new values in the properties while the dialog stays open.
                var o = new PrepayConfigInfo { PrepayAmount = PrepayAmount, KeepPayment = IsShortenTerm };
                CfgsHelper.Save(o, null);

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
            this.lblReAmount = new System.Windows.Forms.Label();
            this.lblRemainMonths = new System.Windows.Forms.Label();
            this.lblPrepayAmount = new System.Windows.Forms.Label();
            this.txtPrepayAmount = new System.Windows.Forms.TextBox();
            this.lblPrepayUnit = new System.Windows.Forms.Label();
            this.rbKeepTerm = new System.Windows.Forms.RadioButton();
            this.rbShortenTerm = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblReAmount
            // 
            this.lblReAmount.AutoSize = true;
            this.lblReAmount.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lblReAmount.Location = new System.Drawing.Point(30, 25);
            this.lblReAmount.Name = "lblReAmount";
            this.lblReAmount.Size = new System.Drawing.Size(116, 16);
            this.lblReAmount.TabIndex = 5;
            this.lblReAmount.Text = "剩余本金：[值] 元";
            // 
            // lblRemainMonths
            // 
            this.lblRemainMonths.AutoSize = true;
            this.lblRemainMonths.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lblRemainMonths.Location = new System.Drawing.Point(30, 58);
            this.lblRemainMonths.Name = "lblRemainMonths";
            this.lblRemainMonths.Size = new System.Drawing.Size(116, 16);
            this.lblRemainMonths.TabIndex = 6;
            this.lblRemainMonths.Text = "剩余期数：[值] 个月";
            // 
            // lblPrepayAmount
            // 
            this.lblPrepayAmount.AutoSize = true;
            this.lblPrepayAmount.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lblPrepayAmount.Location = new System.Drawing.Point(30, 95);
            this.lblPrepayAmount.Name = "lblPrepayAmount";
            this.lblPrepayAmount.Size = new System.Drawing.Size(112, 16);
            this.lblPrepayAmount.TabIndex = 7;
            this.lblPrepayAmount.Text = "提前还款金额:";
            // 
            // txtPrepayAmount
            // 
            this.txtPrepayAmount.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.txtPrepayAmount.Location = new System.Drawing.Point(150, 91);
            this.txtPrepayAmount.MaxLength = 20;
            this.txtPrepayAmount.Name = "txtPrepayAmount";
            this.txtPrepayAmount.Size = new System.Drawing.Size(150, 26);
            this.txtPrepayAmount.TabIndex = 0;
            // 
            // lblPrepayUnit
            // 
            this.lblPrepayUnit.AutoSize = true;
            this.lblPrepayUnit.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lblPrepayUnit.Location = new System.Drawing.Point(306, 95);
            this.lblPrepayUnit.Name = "lblPrepayUnit";
            this.lblPrepayUnit.Size = new System.Drawing.Size(24, 16);
            this.lblPrepayUnit.TabIndex = 8;
            this.lblPrepayUnit.Text = "元";
            // 
            // rbKeepTerm
            // 
            this.rbKeepTerm.AutoSize = true;
            this.rbKeepTerm.Location = new System.Drawing.Point(30, 135);
            this.rbKeepTerm.Name = "rbKeepTerm";
            this.rbKeepTerm.Size = new System.Drawing.Size(170, 20);
            this.rbKeepTerm.TabIndex = 1;
            this.rbKeepTerm.TabStop = true;
            this.rbKeepTerm.Text = "月供减少，期限不变";
            this.rbKeepTerm.UseVisualStyleBackColor = true;
            // 
            // rbShortenTerm
            // 
            this.rbShortenTerm.AutoSize = true;
            this.rbShortenTerm.Location = new System.Drawing.Point(210, 135);
            this.rbShortenTerm.Name = "rbShortenTerm";
            this.rbShortenTerm.Size = new System.Drawing.Size(170, 20);
            this.rbShortenTerm.TabIndex = 2;
            this.rbShortenTerm.TabStop = true;
            this.rbShortenTerm.Text = "月供不变，缩短年限";
            this.rbShortenTerm.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(190, 180);
            this.btnOK.Margin = new System.Windows.Forms.Padding(5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 30);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(290, 180);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmSetPrepay
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(400, 230);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.rbShortenTerm);
            this.Controls.Add(this.rbKeepTerm);
            this.Controls.Add(this.lblPrepayUnit);
            this.Controls.Add(this.txtPrepayAmount);
            this.Controls.Add(this.lblPrepayAmount);
            this.Controls.Add(this.lblRemainMonths);
            this.Controls.Add(this.lblReAmount);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSetPrepay";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "提前还款";
            this.Load += new System.EventHandler(this.FrmSetPrepay_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Only txtPrepayAmount and the two radio buttons carry input; the labels show the
        /// constructor's figures.
        /// </summary>
        private System.Windows.Forms.Label lblReAmount;
        private System.Windows.Forms.Label lblRemainMonths;
        private System.Windows.Forms.Label lblPrepayAmount;
        private System.Windows.Forms.TextBox txtPrepayAmount;
        private System.Windows.Forms.Label lblPrepayUnit;
        private System.Windows.Forms.RadioButton rbKeepTerm;
        private System.Windows.Forms.RadioButton rbShortenTerm;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
