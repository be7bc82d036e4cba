/*
 * Displays one conversation's transcript file in a web view and sends replies to the contact. The
 * file holds the contact on its first line and then one markup fragment per text; LoadTranscript
 * wraps the fragments with the chosen style sheet into a page beside the file and navigates to it.
 * Sending appends a "sent" fragment, records the time through MainForm and reloads. The form is
 * hidden and shown again rather than recreated, and SetThread needs Owner set to the MainForm
 * first.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;

namespace TxtMan
{
    /// <summary>
    /// Shows one conversation as a page styled by the chosen message style, and sends replies.
    /// </summary>
    public class ThreadForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuSend;
        private System.Windows.Forms.MenuItem menuBack;
        private System.Windows.Forms.WebBrowser webTranscript;
        private System.Windows.Forms.TextBox txtMsg;
        private MainForm oMainForm;
        internal SMSThread oThread;

        public ThreadForm()
        {
            InitializeComponent();
        }

        internal void SetThread(SMSThread oThread)
        {
            // Owner must already be the MainForm; LoadTranscript and the send path reach the
            // options and the thread list through this field.
            this.oMainForm = (MainForm)this.Owner;
            this.oThread = oThread;
            this.Text = oThread.Contact.FirstName + " " + oThread.Contact.LastName;
            // A hidden form loads the transcript when it is shown.
            if (this.Visible)
            {
                LoadTranscript();
            }
        }

        /// <summary>
        /// Writes the transcript as a page beside its file and shows it; a conversation on screen
        /// is read.
        /// </summary>
        internal void LoadTranscript()
        {
            // For a transcript at path P the page is P.html, rewritten on every load.
            string sPage = oThread.FullPathFilename + ".html";
            StreamReader oReader = File.OpenText(oThread.FullPathFilename);
            // The first line is the contact that NewThread wrote; the texts follow it.
            oReader.ReadLine();
            // The fragments were already encoded by generateMsgInTags, so they go into the page as
            // they are.
            string sMsgs = oReader.ReadToEnd();
            oReader.Close();
            StreamWriter oFile = File.CreateText(sPage);
            // The style sheet is the file under AppDataPath named after the message style, for
            // example CSS\Sender Only.css; a style without such a file makes ReadAllText throw.
            oFile.Write("<html><head><meta charset='utf-8'><style>"
                + File.ReadAllText(ThreadList.AppDataPath + "\\CSS\\" + oMainForm.oOptions.MessageStyle + ".css")
                + "</style></head><body>" + sMsgs + "</body></html>");
            oFile.Close();
            webTranscript.Navigate(sPage);
            // Only a conversation on screen is marked read, and only when something is unread, so
            // the thread is stored and the list redrawn just when it changed.
            if (this.Visible && oThread.UnreadMsgs > 0)
            {
                oThread.UnreadMsgs = 0;
                oMainForm.UpdateThread(oThread);
                oMainForm.RefreshThreadList();
            }
        }

        /// <summary>
        /// The markup of one received text, appended to the transcript.
        /// </summary>
        internal static string generateMsgInTags(string sBody, SMSThread oThread)
        {
            return generateMsgInTags(sBody, oThread.Contact.FirstName + " " + oThread.Contact.LastName, "received");
        }

        /// <summary>
        /// sClass is "received" or "sent"; the styles select the sender, time and body by class.
        /// </summary>
        private static string generateMsgInTags(string sBody, string sSender, string sClass)
        {
            // Sender and body are HTML-encoded, so "Line <1>" becomes "Line &lt;1&gt;". The time
            // is the clock when the fragment is built, shown for example as 3/07 3:05 PM, and each
            // fragment ends its own line.
            return "<div class='" + sClass + "'><span class='sender'>" + WebUtility.HtmlEncode(sSender)
                + "</span> <span class='time'>" + DateTime.Now.ToString("M/dd h:mm tt")
                + "</span><div class='body'>" + WebUtility.HtmlEncode(sBody) + "</div></div>\r\n";
        }

        private void menuSend_Click(object sender, EventArgs e)
        {
            // The message goes to the number as stored on the contact, not normalized; the text is
            // recorded only after Send returns.
            SmsMessage oSMS = new SmsMessage(oThread.Contact.MobileTelephoneNumber, txtMsg.Text);
            oSMS.Send();
            StreamWriter oFile = File.AppendText(oThread.FullPathFilename);
            oFile.Write(generateMsgInTags(txtMsg.Text, "Me", "sent"));
            oFile.Close();
            oThread.LastMsgSent = DateTime.Now;
            oMainForm.UpdateThread(oThread);
            oMainForm.RefreshThreadList();
            LoadTranscript();
            txtMsg.Text = "";
        }

        private void menuBack_Click(object sender, EventArgs e)
        {
            // Hiding keeps the form and its thread for the next time the conversation opens.
            this.Hide();
            oMainForm.Activate();
        }

        /// <summary>
        /// VisibleChanged also fires when the form hides; only showing reloads.
        /// </summary>
        private void ThreadForm_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                LoadTranscript();
            }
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
            this.menuSend = new System.Windows.Forms.MenuItem();
            this.menuBack = new System.Windows.Forms.MenuItem();
            this.webTranscript = new System.Windows.Forms.WebBrowser();
            this.txtMsg = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuSend);
            this.mainMenu1.MenuItems.Add(this.menuBack);
            // 
            // menuSend
            // 
            this.menuSend.Text = "Send";
            this.menuSend.Click += new System.EventHandler(this.menuSend_Click);
            // 
            // menuBack
            // 
            this.menuBack.Text = "Back";
            this.menuBack.Click += new System.EventHandler(this.menuBack_Click);
            // 
            // webTranscript
            // 
            this.webTranscript.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.webTranscript.Location = new System.Drawing.Point(0, 0);
            this.webTranscript.Name = "webTranscript";
            this.webTranscript.Size = new System.Drawing.Size(320, 150);
            // 
            // txtMsg
            // 
            this.txtMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMsg.Location = new System.Drawing.Point(0, 152);
            this.txtMsg.Multiline = true;
            this.txtMsg.Name = "txtMsg";
            this.txtMsg.Size = new System.Drawing.Size(320, 34);
            this.txtMsg.TabIndex = 0;
            // 
            // ThreadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(320, 186);
            this.Controls.Add(this.txtMsg);
            this.Controls.Add(this.webTranscript);
            this.Font = new System.Drawing.Font("Segoe Condensed", 10F, System.Drawing.FontStyle.Regular);
            this.Menu = this.mainMenu1;
            this.Name = "ThreadForm";
            this.VisibleChanged += new System.EventHandler(this.ThreadForm_VisibleChanged);
            this.ResumeLayout(false);
        }
    }
}
