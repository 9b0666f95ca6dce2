/*
 * Shows a read-only summary of one prepayment. The constructor formats the date, amount, plan,
 * interest saved and months saved into five labels. Those label texts are the only state the copy
 * handler reads, and it joins them in on-screen order onto the clipboard. Close sets an OK result,
 * and Load maps Enter and Escape to Close.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace LoanCalculator.Forms
{
    public class FrmSetPrepaySummary : Form
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Label lblPrepayDate;
        private System.Windows.Forms.Label lblPrepayPlan;
        private System.Windows.Forms.Label lblAmount;
        private System.Windows.Forms.Label lblInterestSaved;
        private System.Windows.Forms.Label lblYearsSaved;

        /// <summary>
        /// 显示还款摘要
        /// </summary>
        public FrmSetPrepaySummary(DateTime prepayDate, decimal prepayAmount, string prepayPlan,
            decimal savingInterest, decimal savingMonths)
        {
            // Must run before the label assignments below, since the labels stay null until it
            // creates them.
            InitializeComponent();

            // 根据不同还款方式生成显示文本
            bool isInterestOnly = (prepayPlan == "R2方案（只减总利息，月还款额不变）");
            // Plan text is matched exactly, so any other string is displayed as passed in.
            bool isShortenMonths = (prepayPlan == "E方案（只减总利息，月还款额不变）");

            // A fixed pattern is used, so the date layout does not follow the culture's date
            // format.
            lblPrepayDate.Text = $"还款日期：{prepayDate.ToString("yyyy-MM-dd")}";
            // N2 rounds to two decimals and adds group separators, for example 123456.789 becomes
            // "123,456.79" under zh-CN.
            lblAmount.Text = $"还款金额：{prepayAmount.ToString("N2")} 元";

            if (isInterestOnly)
            {
                prepayPlan = "还款方案一";
            }
            else if (isShortenMonths)
            {
                prepayPlan = "还款方案二";
            }
            lblPrepayPlan.Text = $"方法：{prepayPlan}";

            // 节省利息和缩短时间始终显示
            lblInterestSaved.Text = $"节省利息：{savingInterest.ToString("N2")} 元";
            // Uses default decimal formatting with no rounding, so 12.50m prints as "12.50".
            lblYearsSaved.Text = $"缩短还款时间：约 {savingMonths} 个月";
        }

        // 窗体加载事件处理方法
        private void FrmSetPrepaySummary_Load(object sender, EventArgs e)
        {
            // Enter and Escape both act as the Close button.
            this.CancelButton = btnClose;
            this.AcceptButton = btnClose;
        }

        // 关闭按钮事件处理方法
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Setting this closes a form shown with ShowDialog and returns OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        // 复制摘要到剪贴板事件处理方法
        private void btnCopy_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(lblPrepayDate.Text);
            sb.AppendLine(lblAmount.Text);
            sb.AppendLine(lblPrepayPlan.Text);
            sb.AppendLine(lblInterestSaved.Text);
            sb.AppendLine(lblYearsSaved.Text);

            // Trim drops the newline that the last AppendLine leaves at the end.
            Clipboard.SetText(sb.ToString().Trim(), TextDataFormat.Text);
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblYearsSaved = new System.Windows.Forms.Label();
            this.lblInterestSaved = new System.Windows.Forms.Label();
            this.lblPrepayDate = new System.Windows.Forms.Label();
            this.lblPrepayPlan = new System.Windows.Forms.Label();
            this.lblAmount = new System.Windows.Forms.Label();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(14, 258);
            this.btnCopy.Margin = new System.Windows.Forms.Padding(5);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(140, 30);
            this.btnCopy.TabIndex = 6;
            this.btnCopy.Text = "复制摘要到剪贴板";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(433, 258);
            this.btnClose.Margin = new System.Windows.Forms.Padding(5);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 30);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.White;
            this.pnlTop.Controls.Add(this.lblYearsSaved);
            this.pnlTop.Controls.Add(this.lblInterestSaved);
            this.pnlTop.Controls.Add(this.lblPrepayDate);
            this.pnlTop.Controls.Add(this.lblPrepayPlan);
            this.pnlTop.Controls.Add(this.lblAmount);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(537, 222);
            this.pnlTop.TabIndex = 25;
            // 
            // lblYearsSaved
            // 
            this.lblYearsSaved.AutoSize = true;
            this.lblYearsSaved.Font = new System.Drawing.Font("微软雅黑", 13F);
            this.lblYearsSaved.Location = new System.Drawing.Point(41, 182);
            this.lblYearsSaved.Name = "lblYearsSaved";
            this.lblYearsSaved.Size = new System.Drawing.Size(116, 18);
            this.lblYearsSaved.TabIndex = 5;
            this.lblYearsSaved.Text = "缩短还款时间：[值]";
            // 
            // lblInterestSaved
            // 
            this.lblInterestSaved.AutoSize = true;
            this.lblInterestSaved.Font = new System.Drawing.Font("微软雅黑", 13F);
            this.lblInterestSaved.Location = new System.Drawing.Point(41, 145);
            this.lblInterestSaved.Name = "lblInterestSaved";
            this.lblInterestSaved.Size = new System.Drawing.Size(116, 18);
            this.lblInterestSaved.TabIndex = 4;
            this.lblInterestSaved.Text = "节省利息：[值] 元";
            // 
            // lblPrepayDate
            // 
            this.lblPrepayDate.AutoSize = true;
            this.lblPrepayDate.Font = new System.Drawing.Font("微软雅黑", 13F);
            this.lblPrepayDate.Location = new System.Drawing.Point(41, 34);
            this.lblPrepayDate.Name = "lblPrepayDate";
            this.lblPrepayDate.Size = new System.Drawing.Size(116, 18);
            this.lblPrepayDate.TabIndex = 3;
            this.lblPrepayDate.Text = "还款日期：[日期]";
            // 
            // lblPrepayPlan
            // 
            this.lblPrepayPlan.AutoSize = true;
            this.lblPrepayPlan.Font = new System.Drawing.Font("微软雅黑", 13F);
            this.lblPrepayPlan.Location = new System.Drawing.Point(41, 108);
            this.lblPrepayPlan.Name = "lblPrepayPlan";
            this.lblPrepayPlan.Size = new System.Drawing.Size(116, 18);
            this.lblPrepayPlan.TabIndex = 2;
            this.lblPrepayPlan.Text = "还款方式：[函数]";
            // 
            // lblAmount
            // 
            this.lblAmount.AutoSize = true;
            this.lblAmount.Font = new System.Drawing.Font("微软雅黑", 13F);
            this.lblAmount.Location = new System.Drawing.Point(41, 71);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Size = new System.Drawing.Size(116, 18);
            this.lblAmount.TabIndex = 0;
            this.lblAmount.Text = "还款金额：[值] 元";
            // 
            // FrmSetPrepaySummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(537, 308);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.btnClose);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSetPrepaySummary";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置提前还款概要";
            this.Load += new System.EventHandler(this.FrmSetPrepaySummary_Load);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
