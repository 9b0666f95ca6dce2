/*
 * A modal dialog for editing general loan parameters: amount, term, rate, start year and month,
 * and repayment method. On load it fills the controls from a supplied config or a saved one; a
 * saved rate of zero is replaced by the newest LPR. While the user edits, it shows the amount in
 * Chinese capitals and derives the month count from the chosen term. On OK it parses and
 * range-checks each field into a new LoanConfiginfo, saves it, exposes it through NewConfigInfo
 * and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using LoanCalculator.Model;
using System.Windows.Forms;
using LoanCalculator.Configs;
using FDJSQ2026.Model;
using LoanCalculator.Utils;

using DaXieSpirit;
using System.Drawing;

namespace LoanCalculator.Forms
{
    public class FrmGeneralLoanParameters : Form
    {
        /// <summary>
        /// Assigned only inside btnOK_Click, after every field has parsed; it stays null after
        /// Cancel.
        /// </summary>
        public LoanConfiginfo NewConfigInfo { get; set; }
        /// <summary>
        /// The config to display. When null, the dialog loads the saved config instead.
        /// </summary>
        private LoanConfiginfo _cfg;

        public FrmGeneralLoanParameters(LoanConfiginfo cfg = null)
        {
            _cfg = cfg;
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e) => DialogResult = DialogResult.Cancel;

        /// <summary>
        /// Any exception thrown by parsing, date construction or saving is shown in a message box.
        /// DialogResult is then left unset, so the dialog stays open for correction.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                var config = new LoanConfiginfo();
                config.Loan = ParameterParser.Decimal(txtLoan, 0, 100000000000);
                // Term index 0 means a custom month count; index n means a fixed term of n years.
                if (cboTerm.SelectedIndex == 0)
                {
                    config.Months = ParameterParser.Int(txtMonths, 1, 360);
                    config.Year = null;
                }
                else
                {
                    // The index is also the year count, because the combo item at position i is
                    // built with Year = i.
                    config.Year = cboTerm.SelectedIndex;
                }
                config.Rate = ParameterParser.Decimal(txtRate, 0, 100);
                var year = ParameterParser.Int(txtYear, 1900, 2200);
                var month = ParameterParser.Int(txtMonth, 1, 12);
                // The day is always set to 1, so only the year and month of the date carry
                // meaning.
                config.Date = new DateTime(year, month, 1);

                // The first radio button (等额本息) is stored as 0 and anything else as 1;
                // LoadConfig reads the same mapping back.
                config.RepayMethod = rtbRepayMethod1.Checked ? 0 : 1;
                NewConfigInfo = config;
                // NewConfigInfo is assigned before this call, so it is already set if Save throws
                // and the dialog stays open.
                CfgsHelper.Save(config, null);

                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void FrmGeneralLoanParameters_Load(object sender, EventArgs e)
        {
            rtbRepayMethod1.Checked = true;

            txtLoan.Tag = "贷 款 总 金 额:";
            txtMonths.Tag = "贷 款 期 限:";
            txtRate.Tag = "利 率％:";
            txtYear.Tag = "还款日期(格式：2007-01)";
            txtMonth.Tag = "还款月份";

            txtLoan.MaxLength = 20;
            txtMonths.MaxLength = 10;
            txtRate.MaxLength = 10;

            lblCapitals.Text = string.Empty;

            AcceptButton = btnOK;
            CancelButton = btnCancel;

            rtbRepayMethod1.Checked = true;
            txtMonths.Text = "360";

            //默认使用当前年月
            txtYear.Text = DateTime.Now.Year.ToString();
            txtMonth.Text = DateTime.Now.Month.ToString();

            var years = new List<LoanYearInfo>();
            // Builds 31 items, years 0 through 30, so each combo index equals its Year value.
            for (var i = 0; i <= 30; i++)
            {
                years.Add(new LoanYearInfo { Year = i });
            }
            cboTerm.DataSource = years;
            cboTerm.ValueMember = "Year";
            cboTerm.DisplayMember = "Caption";
            cboTerm.DropDownStyle = ComboBoxStyle.DropDownList;

            //初始化数据
            if (_cfg == null)
            {
                // Falls back to a fresh LoanConfiginfo as the default when nothing has been saved.
                var cfg = CfgsHelper.Get<LoanConfiginfo>(new LoanConfiginfo(), null);

                //默认最新的LPR
                if (cfg.Rate == 0)
                {
                    cfg.Rate = GetCurrentLprRate();
                }
                LoadConfig(cfg);
            }
            else
            {
                LoadConfig(_cfg);
            }

            // The handlers are attached only after LoadConfig has set the text and selection, so
            // both display helpers are called once explicitly below.
            txtLoan.TextChanged += txtLoan_TextChanged;
            cboTerm.SelectedIndexChanged += new EventHandler(cboTerm_SelectedIndexChanged);

            ShowLoanInCapitals();
            ShowTermMonths();
        }

        /// <summary>
        /// Copies a config into the controls. cfg.Year must lie within 0–30, or setting
        /// SelectedIndex throws.
        /// </summary>
        private void LoadConfig(LoanConfiginfo cfg)
        {
            //贷款金额
            txtLoan.Text = Common.TrimExtraZeros(cfg.Loan.ToString());
            txtRate.Text = Common.TrimExtraZeros(cfg.Rate.ToString());

            txtYear.Text = cfg.Date.Year.ToString();
            txtMonth.Text = cfg.Date.Month.ToString();

            //是否为固定贷款年限
            if (cfg.Year.HasValue)
            {
                cboTerm.SelectedIndex = cfg.Year.Value;
                txtMonths.Text = cfg.MonthCount.ToString();
                txtMonths.Enabled = false;
            }
            else
            {
                cboTerm.SelectedIndex = 0;
                txtMonths.Text = cfg.MonthCount.ToString();
                txtMonths.Enabled = true;
            }
            // The box ends up showing Months. For a fixed term, ShowTermMonths later replaces it
            // with years × 12.
            txtMonths.Text = cfg.Months.ToString();

            // A RepayMethod other than 0 or 1 clears both buttons, and OK then stores 1.
            rtbRepayMethod1.Checked = cfg.RepayMethod == 0;
            rtbRepayMethod2.Checked = cfg.RepayMethod == 1;
        }

        private void txtLoan_TextChanged(object sender, EventArgs e)
        {
            ShowLoanInCapitals();
        }

        void cboTerm_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowTermMonths();
        }

        /// <summary>
        /// 显示贷款金额的中文大写
        /// </summary>
        private void ShowLoanInCapitals()
        {
            lblCapitals.Text = string.Empty;

            decimal amount;
            // Text that does not parse, or a negative amount, leaves the label empty because it
            // was cleared above.
            if (!decimal.TryParse(txtLoan.Text.Trim(), out amount) || amount < 0)
            {
                return;
            }
            try
            {
                // A conversion failure is swallowed and leaves the label empty rather than
                // interrupting typing.
                var s = DaXieConvert.Instance.Execute(amount, false);
                lblCapitals.Text = DaXieSpirit.Utils.ToLower(s);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Index 0 unlocks the month box and keeps its current text. Any other index locks the box
        /// and fills in years × 12; for example, index 30 gives 360.
        /// </summary>
        private void ShowTermMonths()
        {
            //是否自定义月数
            if (cboTerm.SelectedIndex == 0)
            {
                txtMonths.Enabled = true;
                return;
            }
            else
            {
                txtMonths.Enabled = false;
                txtMonths.Text = (cboTerm.SelectedIndex * 12).ToString();
            }
        }

        /// <summary>
        /// 获取当前的基准利率
        /// Get Current Loan Prime Rate
        /// </summary>
        /// <returns></returns>
        public static decimal GetCurrentLprRate()
        {
            // Sorts the returned list newest first and takes Rate5 from the first entry. An empty
            // list makes lprs[0] throw.
            var lprs = LprsConfigMgr.Get();
            //按照时间倒序排序
            lprs.Sort((p1, p2) => p2.Date.CompareTo(p1.Date));
            return lprs[0].Rate5;
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base Form release
        /// its own resources.
        /// </summary>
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
            this.lblRatePercent = new System.Windows.Forms.Label();
            this.lblMonth = new System.Windows.Forms.Label();
            this.cboTerm = new System.Windows.Forms.ComboBox();
            this.txtMonths = new System.Windows.Forms.TextBox();
            this.lblRate = new System.Windows.Forms.Label();
            this.lblYear = new System.Windows.Forms.Label();
            this.txtRate = new System.Windows.Forms.TextBox();
            this.lblTerm = new System.Windows.Forms.Label();
            this.txtLoan = new System.Windows.Forms.TextBox();
            this.lblLoanAmount = new System.Windows.Forms.Label();
            this.lblLoanUnit = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblRepayMethod = new System.Windows.Forms.Label();
            this.rtbRepayMethod1 = new System.Windows.Forms.RadioButton();
            this.rtbRepayMethod2 = new System.Windows.Forms.RadioButton();
            this.lblCapitals = new System.Windows.Forms.Label();
            this.txtYear = new System.Windows.Forms.TextBox();
            this.txtMonth = new System.Windows.Forms.TextBox();
            this.lblMonth2 = new System.Windows.Forms.Label();
            this.lblYearUnit = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblRatePercent
            // 
            this.lblRatePercent.AutoSize = true;
            this.lblRatePercent.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lblRatePercent.Location = new System.Drawing.Point(348, 206);
            this.lblRatePercent.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblRatePercent.Name = "lblRatePercent";
            this.lblRatePercent.Size = new System.Drawing.Size(16, 16);
            this.lblRatePercent.TabIndex = 32;
            this.lblRatePercent.Text = "%";
            // 
            // lblMonth
            // 
            this.lblMonth.AutoSize = true;
            this.lblMonth.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lblMonth.Location = new System.Drawing.Point(348, 163);
            this.lblMonth.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMonth.Name = "lblMonth";
            this.lblMonth.Size = new System.Drawing.Size(24, 16);
            this.lblMonth.TabIndex = 31;
            this.lblMonth.Text = "月";
            // 
            // cboTerm
            // 
            this.cboTerm.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.cboTerm.FormattingEnabled = true;
            this.cboTerm.Location = new System.Drawing.Point(148, 115);
            this.cboTerm.Margin = new System.Windows.Forms.Padding(4);
            this.cboTerm.Name = "cboTerm";
            this.cboTerm.Size = new System.Drawing.Size(196, 24);
            this.cboTerm.TabIndex = 1;
            // 
            // txtMonths
            // 
            this.txtMonths.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.txtMonths.Location = new System.Drawing.Point(148, 156);
            this.txtMonths.Margin = new System.Windows.Forms.Padding(4);
            this.txtMonths.Name = "txtMonths";
            this.txtMonths.Size = new System.Drawing.Size(196, 26);
            this.txtMonths.TabIndex = 2;
            // 
            // lblRate
            // 
            this.lblRate.AutoSize = true;
            this.lblRate.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lblRate.Location = new System.Drawing.Point(71, 203);
            this.lblRate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblRate.Name = "lblRate";
            this.lblRate.Size = new System.Drawing.Size(72, 16);
            this.lblRate.TabIndex = 28;
            this.lblRate.Text = "利 率％:";
            // 
            // lblYear
            // 
            this.lblYear.AutoSize = true;
            this.lblYear.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lblYear.Location = new System.Drawing.Point(71, 284);
            this.lblYear.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblYear.Name = "lblYear";
            this.lblYear.Size = new System.Drawing.Size(72, 16);
            this.lblYear.TabIndex = 26;
            this.lblYear.Text = "贷 款 时 间:";
            // 
            // txtRate
            // 
            this.txtRate.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.txtRate.Location = new System.Drawing.Point(148, 199);
            this.txtRate.Margin = new System.Windows.Forms.Padding(4);
            this.txtRate.Name = "txtRate";
            this.txtRate.Size = new System.Drawing.Size(196, 26);
            this.txtRate.TabIndex = 3;
            // 
            // lblTerm
            // 
            this.lblTerm.AutoSize = true;
            this.lblTerm.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lblTerm.Location = new System.Drawing.Point(71, 119);
            this.lblTerm.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTerm.Name = "lblTerm";
            this.lblTerm.Size = new System.Drawing.Size(72, 16);
            this.lblTerm.TabIndex = 24;
            this.lblTerm.Text = "贷 款 期 限:";
            // 
            // txtLoan
            // 
            this.txtLoan.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.txtLoan.Location = new System.Drawing.Point(148, 72);
            this.txtLoan.Margin = new System.Windows.Forms.Padding(4);
            this.txtLoan.Name = "txtLoan";
            this.txtLoan.Size = new System.Drawing.Size(196, 26);
            this.txtLoan.TabIndex = 0;
            // 
            // lblLoanAmount
            // 
            this.lblLoanAmount.AutoSize = true;
            this.lblLoanAmount.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lblLoanAmount.Location = new System.Drawing.Point(71, 79);
            this.lblLoanAmount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLoanAmount.Name = "lblLoanAmount";
            this.lblLoanAmount.Size = new System.Drawing.Size(72, 16);
            this.lblLoanAmount.TabIndex = 22;
            this.lblLoanAmount.Text = "贷 款 总 金 额:";
            // 
            // lblLoanUnit
            // 
            this.lblLoanUnit.AutoSize = true;
            this.lblLoanUnit.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lblLoanUnit.Location = new System.Drawing.Point(348, 80);
            this.lblLoanUnit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLoanUnit.Name = "lblLoanUnit";
            this.lblLoanUnit.Size = new System.Drawing.Size(24, 16);
            this.lblLoanUnit.TabIndex = 33;
            this.lblLoanUnit.Text = "元";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(355, 348);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(254, 348);
            this.btnOK.Margin = new System.Windows.Forms.Padding(5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 30);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblRepayMethod
            // 
            this.lblRepayMethod.AutoSize = true;
            this.lblRepayMethod.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lblRepayMethod.Location = new System.Drawing.Point(71, 244);
            this.lblRepayMethod.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblRepayMethod.Name = "lblRepayMethod";
            this.lblRepayMethod.Size = new System.Drawing.Size(72, 16);
            this.lblRepayMethod.TabIndex = 39;
            this.lblRepayMethod.Text = "还 款 方 式:";
            // 
            // rtbRepayMethod1
            // 
            this.rtbRepayMethod1.AutoSize = true;
            this.rtbRepayMethod1.Location = new System.Drawing.Point(148, 242);
            this.rtbRepayMethod1.Name = "rtbRepayMethod1";
            this.rtbRepayMethod1.Size = new System.Drawing.Size(90, 20);
            this.rtbRepayMethod1.TabIndex = 4;
            this.rtbRepayMethod1.TabStop = true;
            this.rtbRepayMethod1.Text = "等额本息";
            this.rtbRepayMethod1.UseVisualStyleBackColor = true;
            // 
            // rtbRepayMethod2
            // 
            this.rtbRepayMethod2.AutoSize = true;
            this.rtbRepayMethod2.Location = new System.Drawing.Point(254, 242);
            this.rtbRepayMethod2.Name = "rtbRepayMethod2";
            this.rtbRepayMethod2.Size = new System.Drawing.Size(90, 20);
            this.rtbRepayMethod2.TabIndex = 5;
            this.rtbRepayMethod2.TabStop = true;
            this.rtbRepayMethod2.Text = "等额本金";
            this.rtbRepayMethod2.UseVisualStyleBackColor = true;
            // 
            // lblCapitals
            // 
            this.lblCapitals.AutoSize = true;
            this.lblCapitals.ForeColor = System.Drawing.Color.Green;
            this.lblCapitals.Location = new System.Drawing.Point(150, 43);
            this.lblCapitals.Name = "lblCapitals";
            this.lblCapitals.Size = new System.Drawing.Size(72, 16);
            this.lblCapitals.TabIndex = 42;
            this.lblCapitals.Text = "lblCapitals";
            // 
            // txtYear
            // 
            this.txtYear.Location = new System.Drawing.Point(148, 279);
            this.txtYear.Name = "txtYear";
            this.txtYear.Size = new System.Drawing.Size(90, 26);
            this.txtYear.TabIndex = 43;
            // 
            // txtMonth
            // 
            this.txtMonth.Location = new System.Drawing.Point(278, 279);
            this.txtMonth.Name = "txtMonth";
            this.txtMonth.Size = new System.Drawing.Size(66, 26);
            this.txtMonth.TabIndex = 44;
            // 
            // lblMonth2
            // 
            this.lblMonth2.AutoSize = true;
            this.lblMonth2.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lblMonth2.Location = new System.Drawing.Point(348, 285);
            this.lblMonth2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMonth2.Name = "lblMonth2";
            this.lblMonth2.Size = new System.Drawing.Size(24, 16);
            this.lblMonth2.TabIndex = 45;
            this.lblMonth2.Text = "月";
            // 
            // lblYearUnit
            // 
            this.lblYearUnit.AutoSize = true;
            this.lblYearUnit.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lblYearUnit.Location = new System.Drawing.Point(242, 284);
            this.lblYearUnit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblYearUnit.Name = "lblYearUnit";
            this.lblYearUnit.Size = new System.Drawing.Size(24, 16);
            this.lblYearUnit.TabIndex = 46;
            this.lblYearUnit.Text = "年";
            // 
            // FrmGeneralLoanParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(459, 401);
            this.Controls.Add(this.lblYearUnit);
            this.Controls.Add(this.lblMonth2);
            this.Controls.Add(this.txtMonth);
            this.Controls.Add(this.txtYear);
            this.Controls.Add(this.lblCapitals);
            this.Controls.Add(this.rtbRepayMethod2);
            this.Controls.Add(this.rtbRepayMethod1);
            this.Controls.Add(this.lblRepayMethod);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblLoanUnit);
            this.Controls.Add(this.lblRatePercent);
            this.Controls.Add(this.lblMonth);
            this.Controls.Add(this.cboTerm);
            this.Controls.Add(this.txtMonths);
            this.Controls.Add(this.lblRate);
            this.Controls.Add(this.lblYear);
            this.Controls.Add(this.txtRate);
            this.Controls.Add(this.lblTerm);
            this.Controls.Add(this.txtLoan);
            this.Controls.Add(this.lblLoanAmount);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmGeneralLoanParameters";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "参数";
            this.Load += new System.EventHandler(this.FrmGeneralLoanParameters_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label lblRatePercent;
        private System.Windows.Forms.Label lblMonth;
        private System.Windows.Forms.ComboBox cboTerm;
        private System.Windows.Forms.TextBox txtMonths;
        private System.Windows.Forms.Label lblRate;
        private System.Windows.Forms.Label lblYear;
        private System.Windows.Forms.TextBox txtRate;
        private System.Windows.Forms.Label lblTerm;
        private System.Windows.Forms.TextBox txtLoan;
        private System.Windows.Forms.Label lblLoanAmount;
        private System.Windows.Forms.Label lblLoanUnit;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblRepayMethod;
        /// <summary>
        /// Checked means repayment method 0 in btnOK_Click and LoadConfig; rtbRepayMethod2
        /// corresponds to 1.
        /// </summary>
        private System.Windows.Forms.RadioButton rtbRepayMethod1;
        private System.Windows.Forms.RadioButton rtbRepayMethod2;
        private System.Windows.Forms.Label lblCapitals;
        private System.Windows.Forms.TextBox txtYear;
        private System.Windows.Forms.TextBox txtMonth;
        private System.Windows.Forms.Label lblMonth2;
        private System.Windows.Forms.Label lblYearUnit;
    }
}
