// Stands in for the phone's contact chooser: a small dialog that lists, by name, the phone's
// contacts that hold every required property.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;

namespace Microsoft.WindowsMobile.Forms
{
    public class ChooseContactDialog : Form
    {
        readonly ListBox listContacts = new ListBox();
        readonly Button btnOK = new Button();
        readonly Button btnCancel = new Button();
        readonly List<Contact> aContacts = new List<Contact>();

        public ContactProperty[] RequiredProperties { get; set; } = new ContactProperty[0];
        public Contact SelectedContact { get; private set; }

        public ChooseContactDialog()
        {
            Text = "Choose Contact";
            ClientSize = new System.Drawing.Size(240, 200);
            listContacts.SetBounds(4, 4, 232, 156);
            btnOK.SetBounds(4, 168, 112, 28);
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.SetBounds(124, 168, 112, 28);
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { listContacts, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Of RequiredProperties only MobileTelephoneNumber is checked in this stub, and any
            // other is ignored, unlike the phone's chooser, which lists only contacts holding
            // every required property.
            bool bNeedsMobile = Array.IndexOf(RequiredProperties, ContactProperty.MobileTelephoneNumber) >= 0;
            foreach (Contact oContact in new OutlookSession().Contacts.Items)
            {
                if (!bNeedsMobile || oContact.MobileTelephoneNumber.Length > 0)
                {
                    aContacts.Add(oContact);
                    listContacts.Items.Add(oContact.FirstName + " " + oContact.LastName);
                }
            }
            btnOK.Enabled = aContacts.Count > 0;
            if (btnOK.Enabled)
            {
                listContacts.SelectedIndex = 0;
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                SelectedContact = aContacts[listContacts.SelectedIndex];
            }
            base.OnClosed(e);
        }
    }
}
