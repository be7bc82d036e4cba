/*
 * Shows the sender and body of one incoming text and hands that same message back to the owning
 * MainForm when Yes or No is chosen. One instance is reused, and each ShowMsg replaces the message
 * kept in oSMS.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;

namespace TxtMan
{
    /// <summary>
    /// Tells of an arriving text and asks whether to open its conversation.
    /// </summary>
    public class PopUp : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuYes;
        private System.Windows.Forms.MenuItem menuNo;
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Label lblQuestion;
        private SmsMessage oSMS;

        public PopUp()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the labels and raises the form, but doesn't call Show itself.
        /// </summary>
        public void ShowMsg(SmsMessage oSMS)
        {
            this.oSMS = oSMS;
            // A sender without a name is shown by number.
            if (oSMS.From.Name.Length > 0)
                this.lblFrom.Text = oSMS.From.Name;
            else
                this.lblFrom.Text = oSMS.From.Address;
            // The body goes into a label as plain text, so no HTML encoding is needed here.
            this.lblMsg.Text = oSMS.Body;
            // Shown again, the popup stands in front of the forms opened since.
            this.BringToFront();
        }

        private void menuYes_Click(object sender, EventArgs e)
        {
            // The owner must be a MainForm; the message passed on is the one last given to
            // ShowMsg.
            this.Hide();
            ((MainForm)this.Owner).SwitchToThread(oSMS);
        }

        private void menuNo_Click(object sender, EventArgs e)
        {
            this.Hide();
            ((MainForm)this.Owner).PopupNo(oSMS);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuYes = new System.Windows.Forms.MenuItem();
            this.menuNo = new System.Windows.Forms.MenuItem();
            this.lblFrom = new System.Windows.Forms.Label();
            this.lblMsg = new System.Windows.Forms.Label();
            this.lblQuestion = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuYes);
            this.mainMenu1.MenuItems.Add(this.menuNo);
            // 
            // menuYes
            // 
            this.menuYes.Text = "Yes";
            this.menuYes.Click += new System.EventHandler(this.menuYes_Click);
            // 
            // menuNo
            // 
            this.menuNo.Text = "No";
            this.menuNo.Click += new System.EventHandler(this.menuNo_Click);
            // 
            // lblFrom
            // 
            this.lblFrom.Font = new System.Drawing.Font("Segoe Condensed", 10F, System.Drawing.FontStyle.Bold);
            this.lblFrom.Location = new System.Drawing.Point(4, 4);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(232, 24);
            // 
            // lblMsg
            // 
            this.lblMsg.Location = new System.Drawing.Point(4, 32);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(232, 96);
            // 
            // lblQuestion
            // 
            this.lblQuestion.Location = new System.Drawing.Point(4, 132);
            this.lblQuestion.Name = "lblQuestion";
            this.lblQuestion.Size = new System.Drawing.Size(232, 24);
            this.lblQuestion.Text = "Open the conversation?";
            // 
            // PopUp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 160);
            this.Controls.Add(this.lblQuestion);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.lblFrom);
            this.Font = new System.Drawing.Font("Segoe Condensed", 10F, System.Drawing.FontStyle.Regular);
            this.Menu = this.mainMenu1;
            this.Name = "PopUp";
            this.Text = "New Message";
            this.ResumeLayout(false);
        }
    }
}
