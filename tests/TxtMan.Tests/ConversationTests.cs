/*
 * Drives the main screen through the Phone helpers to open a received conversation, send a reply,
 * start conversations from the contact chooser and delete one. Dialogs are answered by handlers
 * given to Phone.Answer, each of which sets DialogResult to close its dialog. The chooser is the
 * ChooseContactDialog stub, whose OK sets SelectedContact from its list box.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TxtMan.Tests
{
    public class ConversationTests
    {
        /// <summary>
        /// Menu New, choosing the contact at iContact in the chooser; oThen answers the message
        /// box that may follow.
        /// </summary>
        static void New(MainForm oForm, int iContact, Action<Form> oThen = null)
        {
            // The handler is given before the click because the chooser opens during it; the
            // handler for a following message box is given only once the chooser has been
            // answered.
            Phone.Answer(delegate (Form oDialog)
            {
                oDialog.Controls.OfType<ListBox>().First().SelectedIndex = iContact;
                oDialog.DialogResult = DialogResult.OK;
                if (oThen != null)
                {
                    Phone.Answer(oThen);
                }
            });
            Phone.Click(oForm, "menuNew");
        }

        [Fact]
        public void OpeningAConversationShowsItsPageAndMarksItRead()
        {
            MainForm oForm = Phone.Start();
            // An empty name still resolves to Bob Baker from the contacts, as the title check
            // shows.
            Phone.Receive("5559876543", "", "Line <1>");
            ListView oList = (ListView)Phone.Get(oForm, "listThreads");
            oList.Items[0].Selected = true;
            // The activate handler is private, so it is called through reflection with the row
            // already selected.
            typeof(MainForm).GetMethod("listThreads_ItemActivate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(oForm, new object[] { oList, EventArgs.Empty });

            ThreadForm oThreadForm = (ThreadForm)Phone.Get(oForm, "oThreadForm");
            string sPage = File.ReadAllText(oThreadForm.oThread.FullPathFilename + ".html");
            Assert.Equal("Bob Baker", oThreadForm.Text);
            Assert.Contains("Line &lt;1&gt;", sPage);
            // This rule comes from the default Sender Only style sheet.
            Assert.Contains(".time { display: none; }", sPage);
            Assert.Equal(0, oThreadForm.oThread.UnreadMsgs);
            // The read state is kept in memory, in the row's colour and in the saved list.
            Assert.Equal(Color.DimGray, Phone.Rows(oForm)[0].ForeColor);
            Assert.Equal(0, new ThreadList(FolderName.Inbox)["5559876543"].UnreadMsgs);

            // Back: the hidden form still holds the thread, but a new text stays unread.
            Phone.Click(oThreadForm, "menuBack");
            Phone.Receive("5559876543", "", "Line 2");
            Assert.False(oThreadForm.Visible);
            // The hidden form marks nothing read, so the new text counts as unread.
            Assert.Equal(1, oThreadForm.oThread.UnreadMsgs);
        }

        [Fact]
        public void AReplyIsSentAndRecorded()
        {
            MainForm oForm = Phone.Start();
            New(oForm, 0);
            ThreadForm oThreadForm = (ThreadForm)Phone.Get(oForm, "oThreadForm");
            DateTime dtBefore = DateTime.Now;
            ((TextBox)Phone.Get(oThreadForm, "txtMsg")).Text = "On my way";
            Phone.Click(oThreadForm, "menuSend");

            string[] aSent = Directory.GetFiles(Path.Combine(Phone.sDevice, "outbox"));
            // The outbox file holds the number as stored on the contact, a newline, then the body.
            Assert.Equal("(555) 123-4567\nOn my way", File.ReadAllText(aSent[0]));
            Assert.Contains("<div class='sent'><span class='sender'>Me</span>", File.ReadAllText(oThreadForm.oThread.FullPathFilename));
            Assert.Contains("On my way", File.ReadAllText(oThreadForm.oThread.FullPathFilename + ".html"));
            // The send time is saved, not just set in memory.
            Assert.True(new ThreadList(FolderName.Inbox)["5551234567"].LastMsgSent >= dtBefore);
            Assert.Equal("", ((TextBox)Phone.Get(oThreadForm, "txtMsg")).Text);
        }

        [Fact]
        public void NewOpensAConversationOncePerNumber()
        {
            MainForm oForm = Phone.Start();
            New(oForm, 0);
            New(oForm, 1);
            Assert.Equal(2, Phone.Rows(oForm).Count);
            // The form shows the conversation opened last, the one with contact 1.
            Assert.Equal("Bob Baker", ((ThreadForm)Phone.Get(oForm, "oThreadForm")).Text);

            bool bRefused = false;
            // Choosing contact 0 again brings up a message box, and answering it adds no row.
            New(oForm, 0, delegate (Form oBox)
            {
                bRefused = true;
                oBox.DialogResult = DialogResult.OK;
            });
            Assert.True(bRefused);
            Assert.Equal(2, Phone.Rows(oForm).Count);
        }

        [Fact]
        public void DeleteAsksFirst()
        {
            MainForm oForm = Phone.Start();
            New(oForm, 0);
            string sTranscript = ((ThreadForm)Phone.Get(oForm, "oThreadForm")).oThread.FullPathFilename;
            Phone.Rows(oForm)[0].Selected = true;

            Phone.Answer(oBox => oBox.DialogResult = DialogResult.Cancel);
            Phone.Click(oForm, "menuDelete");
            // Cancel keeps both the transcript file and the row.
            Assert.True(File.Exists(sTranscript));
            Assert.Single(Phone.Rows(oForm));

            Phone.Answer(oBox => oBox.DialogResult = DialogResult.OK);
            Phone.Click(oForm, "menuDelete");
            // OK removes the file, the row and the saved entry.
            Assert.False(File.Exists(sTranscript));
            Assert.Empty(Phone.Rows(oForm));
            Assert.Empty(new ThreadList(FolderName.Inbox));
        }
    }
}
