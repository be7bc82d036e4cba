/*
 * Saves five conversations straight through a ThreadList, restarts the app and checks the rebuilt
 * list. The checks cover its order, its date and time columns and its colours, and that a thread
 * reloaded from storage keeps every saved field.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;
using Xunit;

namespace TxtMan.Tests
{
    public class ConversationListTests
    {
        /// <summary>
        /// Builds a thread for a contact whose last name is always "Last", with a fresh GUID, keyed
        /// by its normalized number; nothing is stored until SaveThreadList.
        /// </summary>
        static SMSThread Saved(ThreadList oList, string sFirst, string sNum, DateTime dtReceived, DateTime dtSent, int iUnread)
        {
            Contact oContact = new Contact();
            oContact.FirstName = sFirst;
            oContact.LastName = "Last";
            oContact.MobileTelephoneNumber = sNum;
            SMSThread oThread = new SMSThread(oContact);
            oThread.GUID = Guid.NewGuid().ToString();
            oThread.LastMsgReceived = dtReceived;
            oThread.LastMsgSent = dtSent;
            oThread.UnreadMsgs = iUnread;
            oList.Add(oThread.NormalizedMobileNum, oThread);
            return oThread;
        }

        [Fact]
        public void TheListAfterARestartShowsEachConversationNewestFirst()
        {
            MainForm oForm = Phone.Start();
            ThreadList oList = new ThreadList(FolderName.Inbox);
            SMSThread oOld = Saved(oList, "Old", "5551110001", new DateTime(2026, 3, 7, 15, 5, 0), new DateTime(2026, 3, 1), 0);
            Saved(oList, "Unread", "5551110002", new DateTime(2026, 3, 9, 9, 30, 0), new DateTime(2026, 3, 2), 2);
            Saved(oList, "SentTo", "5551110003", DateTime.MinValue, new DateTime(2026, 3, 8, 12, 0, 0), 0);
            // Two threads with neither a sent nor a received text share the default timestamp.
            Saved(oList, "Blank", "5551110004", DateTime.MinValue, DateTime.MinValue, 0);
            Saved(oList, "Empty", "5551110005", DateTime.MinValue, DateTime.MinValue, 0);
            oList.SaveThreadList();

            oForm = Phone.Restart();
            ListView.ListViewItemCollection aRows = Phone.Rows(oForm);
            Assert.Equal(5, aRows.Count);
            // Rows run newest first by the later of the two times: Unread received on 3/09, SentTo
            // has only a sent time on 3/08, and Old received on 3/07. The two blank rows tie, so
            // their order isn't checked.
            Assert.Equal(new string[] { "Unread Last", "SentTo Last", "Old Last" },
                new string[] { aRows[0].Text, aRows[1].Text, aRows[2].Text });
            // Old's received time gives the date column "3/07" and the time column "3:05 PM".
            Assert.Equal("3/07", aRows[2].SubItems[1].Text);
            Assert.Equal("3:05 PM", aRows[2].SubItems[2].Text);
            // A thread with unread texts is drawn black, and one without them DimGray.
            Assert.Equal(Color.Black, aRows[0].ForeColor);
            Assert.Equal(Color.DimGray, aRows[1].ForeColor);
            Assert.NotEqual(aRows[0].BackColor, aRows[1].BackColor);
            Assert.Equal(aRows[0].BackColor, aRows[2].BackColor);

            // A new ThreadList rereads the saved list; the lookup key is the normalized number.
            SMSThread oLoaded = new ThreadList(FolderName.Inbox)["5551110001"];
            Assert.Equal(new object[] { oOld.Contact.FirstName, oOld.Contact.LastName, oOld.Contact.MobileTelephoneNumber, oOld.GUID, oOld.Folder, oOld.LastMsgReceived, oOld.LastMsgSent, oOld.UnreadMsgs },
                new object[] { oLoaded.Contact.FirstName, oLoaded.Contact.LastName, oLoaded.Contact.MobileTelephoneNumber, oLoaded.GUID, oLoaded.Folder, oLoaded.LastMsgReceived, oLoaded.LastMsgSent, oLoaded.UnreadMsgs });
        }
    }
}
