using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.WindowsMobile.PocketOutlook;

namespace TxtMan
{
    /// <summary>
    /// The conversations of one folder, keyed by normalized mobile number, kept in the file
    /// TxtMan\[folder].txt: one thread a line, its fields separated by tabs.
    /// </summary>
    class ThreadList : Dictionary<string, SMSThread>
    {
        readonly string sListFile;

        public ThreadList(FolderName oFolder)
        {
            string sFolderPath = AppDataPath + "\\" + oFolder;
            // A first run creates the data folder and the folder of the transcripts.
            Directory.CreateDirectory(sFolderPath);
            sListFile = sFolderPath + ".txt";
            if (File.Exists(sListFile))
            {
                foreach (string sLine in File.ReadAllLines(sListFile))
                {
                    string[] aFields = sLine.Split('\t');
                    Contact oContact = new Contact();
                    oContact.FirstName = aFields[0];
                    oContact.LastName = aFields[1];
                    oContact.MobileTelephoneNumber = aFields[2];
                    SMSThread oThread = new SMSThread(oContact);
                    oThread.GUID = aFields[3];
                    oThread.Folder = (FolderName)Enum.Parse(typeof(FolderName), aFields[4]);
                    oThread.LastMsgReceived = new DateTime(long.Parse(aFields[5]));
                    oThread.LastMsgSent = new DateTime(long.Parse(aFields[6]));
                    oThread.UnreadMsgs = int.Parse(aFields[7]);
                    Add(oThread.NormalizedMobileNum, oThread);
                }
            }
        }

        /// <summary>
        /// The program's data folder under the application-data folder.
        /// </summary>
        internal static string AppDataPath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\TxtMan"; }
        }

        public void SaveThreadList()
        {
            StreamWriter oFile = File.CreateText(sListFile);
            foreach (SMSThread oThread in Values)
            {
                oFile.WriteLine(string.Join("\t", new string[] { oThread.Contact.FirstName,
                    oThread.Contact.LastName, oThread.Contact.MobileTelephoneNumber, oThread.GUID,
                    oThread.Folder.ToString(), oThread.LastMsgReceived.Ticks.ToString(),
                    oThread.LastMsgSent.Ticks.ToString(), oThread.UnreadMsgs.ToString() }));
            }
            oFile.Close();
        }
    }
}
