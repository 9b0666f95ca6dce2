/*
 * Builds a fixed-size dialog centered on its owner with a white header of three labels, a resource
 * image with caption, and three read-only text boxes with labels, all starting empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LoanCalculator.Forms
{
    public class FrmFeedBack : Form
    {
        private IContainer components;
        private Label lblFirst;
        private TextBox txtFirst;
        private TextBox txtSecond;
        private Label lblSecond;
        private Panel pnlHeader;
        private Label lblHeaderMiddle;
        private Label lblTitle;
        private Label lblHeaderRight;
        private PictureBox picImage;
        private Label lblImageCaption;
        private TextBox txtThird;
        private Label lblThird;

        /// <summary>
        /// InitializeComponent never assigns components, so it stays null and Dispose skips it.
        /// </summary>
        public FrmFeedBack()
        {
            components = null;
            InitializeComponent();
        }

        private void FrmFeedBack_Load(object sender, EventArgs e)
        {
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // On a modal dialog, setting DialogResult closes the form and ShowDialog returns this
            // value.
            DialogResult = DialogResult.Cancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The caption copies lblTitle.Text once here, so later changes to that label don't retitle
        /// the form.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmFeedBack));
            lblFirst = new Label();
            txtFirst = new TextBox();
            txtSecond = new TextBox();
            lblSecond = new Label();
            pnlHeader = new Panel();
            lblHeaderRight = new Label();
            lblHeaderMiddle = new Label();
            lblTitle = new Label();
            picImage = new PictureBox();
            lblImageCaption = new Label();
            txtThird = new TextBox();
            lblThird = new Label();
            pnlHeader.SuspendLayout();
            ((ISupportInitialize)picImage).BeginInit();
            SuspendLayout();

            lblFirst.AutoSize = true;
            lblFirst.Location = new Point(251, 162);
            lblFirst.Name = "lblFirst";
            lblFirst.Size = new Size(24, 16);
            lblFirst.TabIndex = 4;
            lblFirst.Text = "";

            txtFirst.BackColor = Color.White;
            txtFirst.Location = new Point(279, 156);
            txtFirst.Name = "txtFirst";
            txtFirst.ReadOnly = true;
            txtFirst.Size = new Size(156, 26);
            txtFirst.TabIndex = 0;
            txtFirst.Text = "";

            txtSecond.BackColor = Color.White;
            txtSecond.Location = new Point(279, 206);
            txtSecond.Name = "txtSecond";
            txtSecond.ReadOnly = true;
            txtSecond.Size = new Size(156, 26);
            txtSecond.TabIndex = 5;
            txtSecond.Text = "";

            lblSecond.AutoSize = true;
            lblSecond.Location = new Point(235, 209);
            lblSecond.Name = "lblSecond";
            lblSecond.Size = new Size(40, 16);
            lblSecond.TabIndex = 6;
            lblSecond.Text = "";

            pnlHeader.BackColor = Color.White;
            pnlHeader.Controls.Add(lblHeaderRight);
            pnlHeader.Controls.Add(lblHeaderMiddle);
            pnlHeader.Controls.Add(lblTitle);
            pnlHeader.Dock = DockStyle.Top;
            pnlHeader.Location = new Point(0, 0);
            pnlHeader.Name = "pnlHeader";
            pnlHeader.Size = new Size(484, 100);
            pnlHeader.TabIndex = 7;

            lblHeaderRight.AutoSize = true;
            lblHeaderRight.Location = new Point(343, 44);
            lblHeaderRight.Name = "lblHeaderRight";
            lblHeaderRight.Size = new Size(72, 16);
            lblHeaderRight.TabIndex = 2;
            lblHeaderRight.Text = "";

            lblHeaderMiddle.AutoSize = true;
            lblHeaderMiddle.Location = new Point(203, 44);
            lblHeaderMiddle.Name = "lblHeaderMiddle";
            lblHeaderMiddle.Size = new Size(72, 16);
            lblHeaderMiddle.TabIndex = 1;
            lblHeaderMiddle.Text = "";

            lblTitle.AutoSize = true;
            lblTitle.Location = new Point(63, 44);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new Size(72, 16);
            lblTitle.TabIndex = 0;
            lblTitle.Text = "";

            picImage.Image = (Image)resources.GetObject("picImage.Image");
            picImage.Location = new Point(38, 156);
            picImage.Name = "picImage";
            picImage.Size = new Size(163, 225);
            picImage.SizeMode = PictureBoxSizeMode.Zoom;
            picImage.TabIndex = 21;
            picImage.TabStop = false;

            lblImageCaption.AutoSize = true;
            lblImageCaption.Location = new Point(59, 130);
            lblImageCaption.Name = "lblImageCaption";
            lblImageCaption.Size = new Size(120, 16);
            lblImageCaption.TabIndex = 22;
            lblImageCaption.Text = "";

            txtThird.BackColor = Color.White;
            txtThird.Location = new Point(279, 256);
            txtThird.Name = "txtThird";
            txtThird.ReadOnly = true;
            txtThird.Size = new Size(156, 26);
            txtThird.TabIndex = 23;
            txtThird.Text = "";

            lblThird.AutoSize = true;
            lblThird.Location = new Point(235, 261);
            lblThird.Name = "lblThird";
            lblThird.Size = new Size(40, 16);
            lblThird.TabIndex = 24;
            lblThird.Text = "";

            AutoScaleDimensions = new SizeF(8f, 16f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(484, 403);
            Controls.Add(txtThird);
            Controls.Add(lblThird);
            Controls.Add(lblImageCaption);
            Controls.Add(picImage);
            Controls.Add(pnlHeader);
            Controls.Add(txtSecond);
            Controls.Add(lblSecond);
            Controls.Add(txtFirst);
            Controls.Add(lblFirst);
            Font = new Font("", 12f);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmFeedBack";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = lblTitle.Text;
            Load += new EventHandler(FrmFeedBack_Load);
            pnlHeader.ResumeLayout(false);
            pnlHeader.PerformLayout();
            ((ISupportInitialize)picImage).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
