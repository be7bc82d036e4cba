/*
 * Receives texts on the phone and checks which conversation each joins, how it is recorded and
 * listed, whether the phone's inbox keeps it, and how the popup answers.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace TxtMan.Tests
{
    public class ReceivingTests
    {
        static ThreadList Threads(MainForm oForm)
        {
            return (ThreadList)Phone.Get(oForm, "oThreads");
        }

        [Fact]
        public void ATextGoesIntoItsSendersConversation()
        {
            MainForm oForm = Phone.Start();
            // Bob Baker is in the contacts as "+1 555 987 6543".
            Phone.Receive("555.987.6543", "", "Hi <there> & you");
            Phone.Receive("555-222-3333", "", "Who is this?");

            SMSThread oBob = Threads(oForm)["5559876543"];
            SMSThread oStranger = Threads(oForm)["5552223333"];
            Assert.Equal("Bob Baker", oBob.Contact.FirstName + " " + oBob.Contact.LastName);
            // A contact made for an unknown sender takes the number, as received, as its first
            // name.
            Assert.Equal("555-222-3333", oStranger.Contact.FirstName);
            Assert.Contains("Hi &lt;there&gt; &amp; you", File.ReadAllText(oBob.FullPathFilename));
            Assert.Equal(1, oStranger.UnreadMsgs);
            // The row shows the full name, so an empty last name leaves a trailing space; the
            // newest text puts this row first.
            Assert.Equal("555-222-3333 ", Phone.Rows(oForm)[0].Text);
            Assert.Equal(Color.Black, Phone.Rows(oForm)[0].ForeColor);
            // Trapped texts leave the phone's inbox empty.
            Assert.False(Directory.Exists(Path.Combine(Phone.sDevice, "inbox")));

            PopUp oPopUp = (PopUp)Phone.Get(oForm, "oPopUp");
            Assert.True(oPopUp.Visible);
            Assert.Equal("555-222-3333", ((Label)Phone.Get(oPopUp, "lblFrom")).Text);
            Assert.Equal("Who is this?", ((Label)Phone.Get(oPopUp, "lblMsg")).Text);
        }

        [Fact]
        public void AfterOptionsAreSavedATextIsRecordedOnce()
        {
            MainForm oForm = Phone.Start();
            // LoadOptions applies the changed option to the running form.
            oForm.oOptions.SetDontTrapMsgs(true);
            oForm.LoadOptions();
            Phone.Receive("5559876543", "Bob", "Once");

            SMSThread oBob = Threads(oForm)["5559876543"];
            // Left in the inbox, the text is still recorded, and only once.
            Assert.Equal(1, oBob.UnreadMsgs);
            Assert.Single(Directory.GetFiles(Path.Combine(Phone.sDevice, "inbox")));
        }

        [Fact]
        public void ThePopUpOpensTheConversationOnYesAndClosesOnNo()
        {
            MainForm oForm = Phone.Start();
            Phone.Receive("5559876543", "Bob", "First");
            PopUp oPopUp = (PopUp)Phone.Get(oForm, "oPopUp");
            Phone.Click(oPopUp, "menuNo");
            Assert.False(oPopUp.Visible);
            // No opens no conversation, and the conversation form is made only when first needed.
            Assert.Null(Phone.Get(oForm, "oThreadForm"));

            Phone.Receive("5559876543", "Bob", "Second");
            Phone.Click(oPopUp, "menuYes");
            ThreadForm oThreadForm = (ThreadForm)Phone.Get(oForm, "oThreadForm");
            Assert.False(oPopUp.Visible);
            Assert.True(oThreadForm.Visible);
            // Yes opens the conversation of the sender shown.
            Assert.Equal("5559876543", oThreadForm.oThread.NormalizedMobileNum);
        }
    }
}
