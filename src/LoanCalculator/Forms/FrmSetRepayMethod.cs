/*
 * Confirmation dialog for switching between the two repayment methods. It states the current
 * method and the one that will follow, reports the choice only through DialogResult, and carries
 * no value back.
 */
using System;
using System.Windows.Forms;

namespace LoanCalculator.Forms
{
    public class FrmSetRepayMethod : Form
    {
        /// <summary>
        /// 确认切换还款方式（0 = 等额本息，1 = 等额本金）
        /// </summary>
        public FrmSetRepayMethod(int repayMethod)
        {
            // For example, 0 gives 当前还款方式：等额本息，确定后改为：等额本金.
            InitializeComponent();

            // Matches the caller: 1 switches to 0, anything else switches to 1.
            string current = repayMethod == 1 ? "等额本金" : "等额本息";
            string target = repayMethod == 1 ? "等额本息" : "等额本金";
            lblRepayMethod.Text = $"当前还款方式：{current}，确定后改为：{target}";
        }

        private void btnCancel_Click(object sender, EventArgs e) => DialogResult = DialogResult.Cancel;

        /// <summary>
        /// OK and Cancel only set DialogResult, which closes the modal dialog. The caller performs
        /// the switch itself.
        /// </summary>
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
            this.lblRepayMethod = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblRepayMethod
            // 
            this.lblRepayMethod.AutoSize = true;
            this.lblRepayMethod.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.lblRepayMethod.Location = new System.Drawing.Point(30, 33);
            this.lblRepayMethod.Name = "lblRepayMethod";
            this.lblRepayMethod.Size = new System.Drawing.Size(300, 16);
            this.lblRepayMethod.TabIndex = 2;
            this.lblRepayMethod.Text = "当前还款方式：[值]，确定后改为：[值]";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(190, 80);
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
            this.btnCancel.Location = new System.Drawing.Point(290, 80);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmSetRepayMethod
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(400, 130);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblRepayMethod);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSetRepayMethod";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设置还款方式";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblRepayMethod;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
