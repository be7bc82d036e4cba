/*
 * Keeps a list of text-message conversation threads, one per normalized mobile number, and shows
 * it sorted by latest activity. On load it reads the options, which choose the alert sound and
 * whether intercepted texts stay in the inbox, then builds the thread list and fills the list
 * view. Each intercepted text is matched to a thread by number (creating one from a contact or
 * from the sender if needed), appended to that thread's file, saved and redisplayed, then
 * announced through the thread form or a popup, a sound and vibration. The hidden fourth list
 * column carries the number that links each row back to its thread.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;
using Microsoft.WindowsMobile.PocketOutlook.MessageInterception;
using System.Runtime.InteropServices;
using Microsoft.WindowsMobile.Forms;
using Microsoft.WindowsMobile.Status;
using System.IO;
using System.Net;
using OpenNETCF.Notification;

namespace TxtMan
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Application name, used as the window title and as the last part of sAppDataPath.
        /// </summary>
        const string sAPPNAME = "TxtMan";
        /// <summary>
        /// The ApplicationData folder plus "\TxtMan"; it is set once, in the constructor.
        /// </summary>
        readonly string sAppDataPath;
        /// <summary>
        /// The live interceptor; LoadOptions disposes it before it builds a replacement.
        /// </summary>
        MessageInterceptor oInterceptor;
        Sound oSound;
        ThreadForm oThreadForm;
        IntPtr oPtrMainForm;
        /// <summary>
        /// Taken right after the thread form is shown; smsReceived compares the foreground window
        /// with it to tell whether the user is looking at a thread.
        /// </summary>
        IntPtr oPtrThreadForm;
        /// <summary>
        /// The row being built by RefreshThreadList, replaced for each thread.
        /// </summary>
        ListViewItem oItem;
        /// <summary>
        /// Threads keyed by normalized mobile number; row lookups, duplicate checks and new threads
        /// all use that key.
        /// </summary>
        ThreadList oThreads;
        PopUp oPopUp;
        OptionsForm oOptionsForm;
        internal Options oOptions;
        DateTime dtNull;

        public MainForm()
        {
            InitializeComponent();
            sAppDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\" + sAPPNAME;
            // The default DateTime value, which a thread keeps as LastMsgReceived until a message
            // arrives.
            dtNull = DateTime.MinValue;
            oOptions = new Options();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The saved options are read before LoadOptions applies them.
            oOptions.Load();
            LoadOptions();
            // 145 is the Date and Time column widths (60 + 85), so the Name column takes the rest;
            // for a 320-wide list that gives 320 - 145 - 2 - 8 = 165.
            listThreads.Columns[0].Width = listThreads.Width - 145 - 2 - 8;
            // Built for the Inbox folder, which NewThread also assigns to every new thread.
            oThreads = new ThreadList(FolderName.Inbox);
            RefreshThreadList();
            oPtrMainForm = GetForegroundWindow();
        }

        internal void LoadOptions()
        {
            // Applies oOptions, which MainForm_Load has loaded and OptionsForm replaces on Save:
            // the sound and the interception mode.
            oSound = new Sound(oOptions.NewMsgSoundFullPath);
            // The interceptor of the options before is disposed, so each text is handled once.
            if (oInterceptor != null)
            {
                oInterceptor.Dispose();
            }
            // Notify leaves each intercepted text in the inbox, while NotifyAndDelete removes it.
            // The true argument raises MessageReceived on the form's thread, which lets
            // smsReceived update controls directly.
            if (oOptions.DontTrapMsgs)
            {
                oInterceptor = new MessageInterceptor(InterceptionAction.Notify, true);
            }
            else
            {
                oInterceptor = new MessageInterceptor(InterceptionAction.NotifyAndDelete, true);
            }
            oInterceptor.MessageReceived += new MessageInterceptorEventHandler(this.smsReceived);
            // With the thread form dropped, the next showThreadForm builds a new one, and
            // isThreadOpen returns false until then.
            oThreadForm = null;
        }

        internal void RefreshThreadList()
        {
            Color oColor = SystemColors.Control;
            // Order comes from DateComparer, which keeps two threads with the same timestamp as
            // two keys.
            SortedList<DateTime, SMSThread> slThreadList = new SortedList<DateTime, SMSThread>(new DateComparer());
            // A thread that has never received a message sorts by its last sent time; otherwise by
            // its last received time.
            foreach (SMSThread oThread in oThreads.Values)
            {
                if (oThread.LastMsgReceived == dtNull)
                {
                    slThreadList.Add(oThread.LastMsgSent, oThread);
                }
                else
                {
                    slThreadList.Add(oThread.LastMsgReceived, oThread);
                }
            }
            // The rows are cleared only after the sorted list is built, so the view is replaced in
            // one pass.
            listThreads.Items.Clear();
            foreach (KeyValuePair<DateTime, SMSThread> kvp in slThreadList)
            {
                oItem = new ListViewItem();
                oItem.Text = kvp.Value.Contact.FirstName + " " + kvp.Value.Contact.LastName;
                // The key shows as, for example, "3/07" here and "2:05 PM" in the next column.
                oItem.SubItems.Add(kvp.Key.ToString("M/dd"));
                oItem.SubItems.Add(kvp.Key.ToString("h:mm tt"));
                // Don't show this column, but we need it behind the scenes
                oItem.SubItems.Add(kvp.Value.NormalizedMobileNum);
                // Row colours alternate between Control and Window, starting with Control.
                oItem.BackColor = oColor;
                // Threads with unread messages are drawn in black, the rest in the list's dim
                // grey.
                if (kvp.Value.UnreadMsgs > 0) 
                {
                    oItem.ForeColor = System.Drawing.Color.Black;
                } else {
                    oItem.ForeColor = System.Drawing.Color.DimGray; 
                }
                listThreads.Items.Add(oItem);
                if (oColor == SystemColors.Control) 
                {
                    oColor = SystemColors.Window;
                } else {
                    oColor = SystemColors.Control;
                }
            }
        }

        private void listThreads_ItemActivate(object sender, EventArgs e)
        {
            // Activation with several rows selected does nothing.
            if (listThreads.SelectedIndices.Count == 1)
            {
                ListViewItem oItem = listThreads.Items[listThreads.SelectedIndices[0]];
                // The hidden number column is the key into oThreads.
                showThreadForm(oThreads[oItem.SubItems[3].Text]);
            }
        }

        private void menuExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void smsReceived(object sender, MessageInterceptorEventArgs e)
        {
            Contact oContact;
            SmsMessage oSMS;
            SMSThread oThread;
            StreamWriter oFile;
            string sMobileNum;

            // Taken before any popup or form is shown, so it records what the user was looking at
            // when the text came in.
            IntPtr foregroundWindow = GetForegroundWindow();
            oSMS = (SmsMessage)e.Message;
            // The normalized number is the lookup key here and the key NewThread adds the thread
            // under.
            sMobileNum = PhoneNumber.NormalizePhoneNumber(oSMS.From.Address);

            // Determine the conversation thread and create a new one if necessary
            if (oThreads.ContainsKey(sMobileNum))
            {
                oThread = oThreads[sMobileNum];
            }
            else
            {
                // Thread doesn't exist. Is this sender someone in the contacts list?
                oContact = GetContact(sMobileNum);

                // If oContact is null, it is not someone we have in our contacts;
                if (oContact == null)
                {
                    // A sender not in the contacts gets a contact built from the message's sender
                    // name and address.
                    oContact = new Contact();
                    oContact.FirstName = oSMS.From.Name;
                    oContact.MobileTelephoneNumber = oSMS.From.Address;
                }
                // If the display name was empty, stick something in there. We'll
                // use the mobile phone number
                if (oContact.FirstName.Length == 0 && oContact.LastName.Length == 0)
                {
                    oContact.FirstName = oSMS.From.Address;
                }
                oThread = NewThread(oContact);
            }
            // This time becomes the thread's sort key in RefreshThreadList and moves it to its new
            // place in the list.
            oThread.LastMsgReceived = DateTime.Now;
            oThread.UnreadMsgs++;

            // Write the msg to the appropriate file
            oFile = File.AppendText(oThread.FullPathFilename);
            oFile.Write(ThreadForm.generateMsgInTags(oSMS.Body, oThread));
            oFile.Close();

            // The list is saved before the refresh, so the stored unread count and time match what
            // is displayed.
            oThreads.SaveThreadList();
            RefreshThreadList();
            
            // Do the popup stuff
            if (foregroundWindow == oPtrThreadForm)
            {
                // If the thread form is open for this message's thread, reload the transcript
                // Otherwise, show the popup
                if (isThreadOpen(oThread))
                {
                    oThreadForm.LoadTranscript();
                }
                else
                {
                    showPopUp(oSMS);
                }
            }
            else
            {
                // Show the popup
                // Regardless of whether the main form is open or the thread form fo this msg's thread
                // is open, we need to set the thread to oThread in case we need to switch to it
                if (isThreadOpen(oThread))
                {
                    // The form keeps its thread object current even when hidden, so switching to
                    // it from the popup shows the new text.
                    oThreadForm.SetThread(oThread);
                }
                showPopUp(oSMS);
            }

            // Play sound/vibrate
            if (SystemState.PhoneActiveCallCount == 0 && SystemState.PhoneRingerOff == false)
            {
                oSound.Play();
            }
            if (oOptions.Vibrate)
            {
                // Vibrate.Play uses the value as a timer interval in milliseconds and stops the
                // vibration when the timer ticks.
                Vibrate.Play(oOptions.VibrateDur);
            }
        }

        private void showPopUp(SmsMessage oSMS)
        {
            // One popup is created and reused for every later text.
            if (oPopUp == null)
            {
                oPopUp = new PopUp();
                oPopUp.Owner = this;
            }
            oPopUp.ShowMsg(oSMS);
            oPopUp.Show();
        }

        private void showThreadForm(SMSThread oThread)
        {
            // One thread form is reused and pointed at whichever thread is chosen.
            if (oThreadForm == null)
            {
                oThreadForm = new ThreadForm();
                oThreadForm.Owner = this;
            }
            oThreadForm.SetThread(oThread);
            oThreadForm.Show();
            // Read after Show, so it records the thread form's window handle.
            oPtrThreadForm = GetForegroundWindow();
        }

        internal void SwitchToThread(SmsMessage oSMS)
        {
            // smsReceived has already added a thread for this sender, so the key is present.
            SMSThread oThread = oThreads[PhoneNumber.NormalizePhoneNumber(oSMS.From.Address)];
            showThreadForm(oThread);
        }

        internal void PopupNo(SmsMessage oSMS)
        {
            SMSThread oThread = oThreads[PhoneNumber.NormalizePhoneNumber(oSMS.From.Address)];
            // If the popup's thread is the one loaded, the form is hidden and the main list comes
            // to the front.
            if (isThreadOpen(oThread))
            {
                oThreadForm.Hide();
                this.Activate();
            }
            // Otherwise a visible thread form for another thread is brought back to the front.
            if (oThreadForm != null && oThreadForm.Visible)
            {
                oThreadForm.Activate();
            }
        }

        private bool isThreadOpen(SMSThread oThread)
        {
            // A hidden thread form still counts as open for its thread.
            if (oThreadForm != null && oThreadForm.oThread.NormalizedMobileNum == oThread.NormalizedMobileNum)
            {
                return true;
            }
            return false;
        }

        private Contact GetContact(string sMobileNum)
        {
            OutlookSession oSession;
            Contact oRetVal = null;

            oSession = new OutlookSession();
            // A linear scan over all contacts; the first one with a matching mobile number wins,
            // and null is returned when none matches.
            foreach (Contact oItem in oSession.Contacts.Items)
            {
                if (oItem.MobileTelephoneNumber.Length > 0)
                {
                    if (PhoneNumber.PhoneNumbersMatch(oItem.MobileTelephoneNumber, sMobileNum))
                    {
                        oRetVal = oItem;
                        break;
                    }
                }
            }
            oSession.Dispose();
            return oRetVal;
        }

        private void menuDelete_Click(object sender, EventArgs e)
        {
            if (listThreads.SelectedIndices.Count == 1)
            {
                ListViewItem oItem;
                string sNormalizedMobileNum;
                // Cancel is the default button, so a stray confirm does not delete.
                DialogResult oResult = MessageBox.Show("Delete the selected conversation?",
                    "Delete Confirmation", MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2);
                // The thread's file, its list entry and the saved list are all removed through
                // DeleteThread.
                if (oResult == DialogResult.OK)
                {
                    oItem = listThreads.Items[listThreads.SelectedIndices[0]];
                    sNormalizedMobileNum = oItem.SubItems[3].Text;
                    DeleteThread(oThreads[sNormalizedMobileNum]);
                }
            }
        }

        internal void UpdateThread(SMSThread oThread)
        {
            // Only an existing thread is replaced; an unknown number throws instead of adding a
            // thread.
            if (oThreads.ContainsKey(oThread.NormalizedMobileNum))
            {
                oThreads[oThread.NormalizedMobileNum] = oThread;
                oThreads.SaveThreadList();
            }
            else
            {
                throw new ArgumentException("Thread could not be updated because it was not " +
                    "found in the master thread list.");
            }
        }

        private void menuNew_Click(object sender, EventArgs e)
        {
            ChooseContactDialog oFrom;
            SMSThread oThread;
            bool bDupeFound;

            oFrom = new ChooseContactDialog();
            // Only contacts that have a mobile number can be picked.
            oFrom.RequiredProperties = new ContactProperty[] { ContactProperty.MobileTelephoneNumber };
            bDupeFound = false;
            if (oFrom.ShowDialog() == DialogResult.OK)
            {
                // The picked number is normalized before it is compared, so it matches the form
                // used for the keys.
                foreach (string sMobileNum in oThreads.Keys)
                {
                    if (sMobileNum == PhoneNumber.NormalizePhoneNumber(oFrom.SelectedContact.MobileTelephoneNumber))
                    {
                        bDupeFound = true;
                        break;
                    }
                }
                if (bDupeFound)
                {
                    MessageBox.Show("A thread already exists for the mobile number you selected.");
                }
                else
                {
                    oThread = NewThread(oFrom.SelectedContact);
                    RefreshThreadList();
                    showThreadForm(oThread);
                }
            }

        }

        private SMSThread NewThread(Contact oContact)
        {
            SMSThread oThread;
            StreamWriter oFile;

            // Folder and GUID are set before FullPathFilename is read to create the file.
            oThread = new SMSThread(oContact);
            oThread.Folder = FolderName.Inbox;
            oThread.GUID = System.Guid.NewGuid().ToString();
            oFile = File.CreateText(oThread.FullPathFilename);
            // The contact line is HTML-encoded, so an "&" in a name is written as "&amp;" and a
            // quote cannot end an attribute early.
            oFile.WriteLine("<contact firstName='" + WebUtility.HtmlEncode(oContact.FirstName) + "' lastName='" + WebUtility.HtmlEncode(oContact.LastName) + "' mobileNum='" + WebUtility.HtmlEncode(oContact.MobileTelephoneNumber) + "'/>");
            oFile.Close();
            // Added under its normalized number and saved at once, so a later text from this
            // number finds the thread.
            oThreads.Add(oThread.NormalizedMobileNum, oThread);
            oThreads.SaveThreadList();
            return oThread;
        }

        internal void DeleteThread(SMSThread oThread)
        {
            // The file goes first, then the entry, then the saved list and the view.
            File.Delete(oThread.FullPathFilename);
            oThreads.Remove(oThread.NormalizedMobileNum);
            oThreads.SaveThreadList();
            RefreshThreadList();
        }

        private void menuAbout_Click(object sender, EventArgs e)
        {
            MessageBox.Show("TxtMan 1.0.1\r\n\r\n© 2006 Sam Sample\r\n\r\nhttp://author.example/software",
                "About", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        private void menuOptions_Click(object sender, EventArgs e)
        {
            // A new options form is made on each click; its owner is this form.
            oOptionsForm = new OptionsForm();
            oOptionsForm.Owner = this;
            oOptionsForm.Show();
        }

        #region DLLs
        /// <summary>
        /// Native window calls from the device's core library.
        /// </summary>
        [DllImport("coredll.dll")]
        extern static IntPtr GetForegroundWindow();

        [DllImport("coredll.dll")]
        extern static bool SetForegroundWindow(IntPtr hWnd);
        #endregion
    }
}
