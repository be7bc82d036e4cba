// Stands in for the phone's radio: a file dropped into the phone's incoming folder is an arriving
// text (line 1 the sender's number, line 2 the sender's name, the rest the body).
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.WindowsMobile.PocketOutlook.MessageInterception
{
    public enum InterceptionAction
    {
        Notify,
        NotifyAndDelete
    }

    public class MessageInterceptorEventArgs : EventArgs
    {
        public Message Message { get; }

        internal MessageInterceptorEventArgs(Message oMessage)
        {
            Message = oMessage;
        }
    }

    public delegate void MessageInterceptorEventHandler(object sender, MessageInterceptorEventArgs e);

    public class MessageInterceptor : IDisposable
    {
        static readonly List<MessageInterceptor> aInterceptors = new List<MessageInterceptor>();
        readonly InterceptionAction eAction;
        readonly Timer oTimer = new Timer();

        public event MessageInterceptorEventHandler MessageReceived;

        /// <summary>
        /// A Windows Forms timer looks for texts about once a second, so the event is raised on
        /// the thread that built the interceptor.
        /// </summary>
        public MessageInterceptor(InterceptionAction eAction, bool bUseFormThread)
        {
            this.eAction = eAction;
            aInterceptors.Add(this);
            oTimer.Interval = 1000;
            oTimer.Tick += delegate { Receive(); };
            oTimer.Enabled = true;
        }

        public void Dispose()
        {
            aInterceptors.Remove(this);
            oTimer.Dispose();
        }

        /// <summary>
        /// Each text goes to every interceptor not yet disposed; it is then deleted if any of them
        /// asked NotifyAndDelete, else moved to the phone's inbox.
        /// </summary>
        static void Receive()
        {
            string[] aFiles = Directory.GetFiles(Device.Folder("incoming"));
            Array.Sort(aFiles);
            foreach (string sFile in aFiles)
            {
                string[] aParts = (File.ReadAllText(sFile) + "\n\n").Split(new char[] { '\n' }, 3);
                SmsMessage oSMS = new SmsMessage(new Recipient(aParts[1].Trim(), aParts[0].Trim()), aParts[2].TrimEnd('\r', '\n'));
                bool bDelete = false;
                foreach (MessageInterceptor oInterceptor in aInterceptors.ToArray())
                {
                    oInterceptor.MessageReceived?.Invoke(oInterceptor, new MessageInterceptorEventArgs(oSMS));
                    bDelete |= oInterceptor.eAction == InterceptionAction.NotifyAndDelete;
                }
                if (!bDelete)
                {
                    File.Copy(sFile, Path.Combine(Device.Folder("inbox"), Path.GetFileName(sFile)), true);
                }
                File.Delete(sFile);
            }
        }
    }
}
