using System.Windows.Forms;

namespace LoanCalculator.Forms
{
    partial class FrmLprPrices
    {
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmLprPrices));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnSynData = new System.Windows.Forms.ToolStripButton();
            this.btnSaveTo = new System.Windows.Forms.ToolStripDropDownButton();
            this.saveExcelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveTextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSortDesc = new System.Windows.Forms.ToolStripButton();
            this.btnSortAsc = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.listView1 = new System.Windows.Forms.ListView();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSynData,
            this.btnSaveTo,
            this.toolStripSeparator1,
            this.btnSortDesc,
            this.btnSortAsc,
            this.toolStripSeparator3,
            this.toolStripDropDownButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(856, 27);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnSynData
            // 
            this.btnSynData.Font = new System.Drawing.Font("Microsoft YaHei UI", 11F);
            this.btnSynData.Image = ((System.Drawing.Image)(resources.GetObject("btnSynData.Image")));
            this.btnSynData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSynData.Name = "btnSynData";
            this.btnSynData.Size = new System.Drawing.Size(120, 24);
            this.btnSynData.Text = "自动采集数据";
            this.btnSynData.Click += new System.EventHandler(this.btnSynData_Click);
            // 
            // btnSaveTo
            // 
            this.btnSaveTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveExcelMenuItem,
            this.saveTextMenuItem});
            this.btnSaveTo.Font = new System.Drawing.Font("Microsoft YaHei UI", 11F);
            this.btnSaveTo.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveTo.Image")));
            this.btnSaveTo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSaveTo.Name = "btnSaveTo";
            this.btnSaveTo.Size = new System.Drawing.Size(129, 24);
            this.btnSaveTo.Text = "保存数据到";
            // 
            // saveExcelMenuItem
            // 
            this.saveExcelMenuItem.Name = "saveExcelMenuItem";
            this.saveExcelMenuItem.Size = new System.Drawing.Size(258, 24);
            this.saveExcelMenuItem.Text = "Excel 文件";
            // 
            // saveTextMenuItem
            // 
            this.saveTextMenuItem.Name = "saveTextMenuItem";
            this.saveTextMenuItem.Size = new System.Drawing.Size(258, 24);
            this.saveTextMenuItem.Text = "文本文件";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // btnSortDesc
            // 
            this.btnSortDesc.Font = new System.Drawing.Font("Microsoft YaHei UI", 11F);
            this.btnSortDesc.Image = ((System.Drawing.Image)(resources.GetObject("btnSortDesc.Image")));
            this.btnSortDesc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSortDesc.Name = "btnSortDesc";
            this.btnSortDesc.Size = new System.Drawing.Size(123, 24);
            this.btnSortDesc.Text = "最新日期在前";
            // 
            // btnSortAsc
            // 
            this.btnSortAsc.Font = new System.Drawing.Font("Microsoft YaHei UI", 11F);
            this.btnSortAsc.Image = ((System.Drawing.Image)(resources.GetObject("btnSortAsc.Image")));
            this.btnSortAsc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSortAsc.Name = "btnSortAsc";
            this.btnSortAsc.Size = new System.Drawing.Size(123, 24);
            this.btnSortAsc.Text = "最早日期在前";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.Font = new System.Drawing.Font("Microsoft YaHei UI", 11F);
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(159, 24);
            this.toolStripDropDownButton1.Text = "数据来源";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.listView1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 27);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(856, 626);
            this.panel1.TabIndex = 4;
            // 
            // listView1
            // 
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(5, 5);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(846, 616);
            this.listView1.TabIndex = 5;
            this.listView1.UseCompatibleStateImageBehavior = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 653);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(856, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // FrmLprPrices
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(856, 675);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmLprPrices";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "每日最新利率";
            this.Load += new System.EventHandler(this.FrmLprPrices_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ToolStrip toolStrip1;
        private Panel panel1;
        private ListView listView1;
        private ToolStripButton btnSortDesc;
        private ToolStripButton btnSortAsc;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripDropDownButton btnSaveTo;
        private ToolStripMenuItem saveExcelMenuItem;
        private ToolStripMenuItem saveTextMenuItem;
        private ToolStripButton btnSynData;
        private StatusStrip statusStrip1;
    }
}
