// Stands in for the phone's contacts and texts: contacts.txt in the phone's folder holds the
// contacts, and a sent text is written to its outbox folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public enum ContactProperty
    {
        MobileTelephoneNumber
    }

    public class Contact
    {
        public string FirstName { get; set; } = "";
        public string LastName { get; set; } = "";
        public string MobileTelephoneNumber { get; set; } = "";
    }

    public class OutlookSession : IDisposable
    {
        public ContactFolder Contacts { get; } = new ContactFolder();

        /// <summary>
        /// The contacts were read whole, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class ContactFolder
    {
        public List<Contact> Items { get; } = new List<Contact>();

        /// <summary>
        /// One contact a line: first name, last name and mobile number separated by tabs.
        /// </summary>
        internal ContactFolder()
        {
            foreach (string sLine in File.ReadAllLines(Device.Path("contacts.txt")))
            {
                string[] aFields = (sLine.TrimEnd('\r') + "\t\t").Split('\t');
                if (sLine.Trim().Length > 0)
                {
                    Items.Add(new Contact { FirstName = aFields[0], LastName = aFields[1], MobileTelephoneNumber = aFields[2] });
                }
            }
        }
    }

    public class Recipient
    {
        public string Name { get; }
        public string Address { get; }

        internal Recipient(string sName, string sAddress)
        {
            Name = sName;
            Address = sAddress;
        }
    }

    public class Message
    {
    }

    public class SmsMessage : Message
    {
        readonly string sTo;

        public Recipient From { get; }
        public string Body { get; }

        public SmsMessage(string sTo, string sBody)
        {
            this.sTo = sTo;
            Body = sBody;
        }

        internal SmsMessage(Recipient oFrom, string sBody)
        {
            From = oFrom;
            Body = sBody;
        }

        /// <summary>
        /// Writes the text to the outbox: line 1 the recipient's number, the rest the body.
        /// </summary>
        public void Send()
        {
            File.WriteAllText(Path.Combine(Device.Folder("outbox"), DateTime.Now.Ticks + ".txt"), sTo + "\n" + Body);
        }
    }
}
