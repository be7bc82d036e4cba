using System;
using Microsoft.WindowsMobile.PocketOutlook;

namespace TxtMan
{
    /// <summary>
    /// One conversation: a contact and the transcript file of the texts to and from them.
    /// </summary>
    class SMSThread
    {
        public Contact Contact;
        public string GUID;
        public FolderName Folder;
        public DateTime LastMsgReceived;
        public DateTime LastMsgSent;
        public int UnreadMsgs;

        public SMSThread(Contact oContact)
        {
            Contact = oContact;
            // A new conversation is dated by its creation until a text is sent or received.
            LastMsgSent = DateTime.Now;
        }

        /// <summary>
        /// The key of the thread list.
        /// </summary>
        public string NormalizedMobileNum
        {
            get { return PhoneNumber.NormalizePhoneNumber(Contact.MobileTelephoneNumber); }
        }

        /// <summary>
        /// The transcript file, named by GUID, in the folder's data folder.
        /// </summary>
        public string FullPathFilename
        {
            get { return ThreadList.AppDataPath + "\\" + Folder + "\\" + GUID; }
        }
    }
}
