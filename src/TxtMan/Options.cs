/*
 * Keeps five user settings in fields that start at their defaults, read through properties and
 * changed only through the Set methods. Nothing reaches the registry until Save, which rewrites
 * every value, and Load reads them back, so the usual order is construct, Load, change, then Save.
 * Booleans are stored as the integers 1 and 0.
 */
using Microsoft.Win32;

namespace TxtMan
{
    /// <summary>
    /// The user's options, kept in the registry under HKEY_CURRENT_USER\Software\TxtMan. A new
    /// instance holds the defaults.
    /// </summary>
    class Options
    {
        const string sKEY = "Software\\TxtMan";
        bool bVibrate = true;
        /// <summary>
        /// Kept as the enum's integer so it can be written and read as a plain registry integer.
        /// </summary>
        int iVibrateDur = (int)VibrateDuration.Medium;
        /// <summary>
        /// A bare sound name; NewMsgSoundFullPath adds the folder and the extension.
        /// </summary>
        string sNewMsgSound = "Notify";
        string sMessageStyle = "Sender Only";
        bool bDontTrapMsgs = false;

        public bool Vibrate
        {
            get { return bVibrate; }
        }

        public int VibrateDur
        {
            get { return iVibrateDur; }
        }

        public string NewMsgSound
        {
            get { return sNewMsgSound; }
        }

        /// <summary>
        /// The sounds are the .wav files of \Windows, which OptionsForm lists.
        /// </summary>
        public string NewMsgSoundFullPath
        {
            // For example, "Chime" gives "\Windows\Chime.wav".
            get { return "\\Windows\\" + sNewMsgSound + ".wav"; }
        }

        public string MessageStyle
        {
            get { return sMessageStyle; }
        }

        public bool DontTrapMsgs
        {
            get { return bDontTrapMsgs; }
        }

        /// <summary>
        /// Each Set method changes only this instance; Save is needed for the value to outlast it.
        /// </summary>
        public void SetVibrate(bool bVibrate)
        {
            this.bVibrate = bVibrate;
        }

        public void SetVibrateDur(int iVibrateDur)
        {
            this.iVibrateDur = iVibrateDur;
        }

        public void SetNewMsgSound(string sNewMsgSound)
        {
            this.sNewMsgSound = sNewMsgSound;
        }

        public void SetMessageStyle(string sMessageStyle)
        {
            this.sMessageStyle = sMessageStyle;
        }

        public void SetDontTrapMsgs(bool bDontTrapMsgs)
        {
            this.bDontTrapMsgs = bDontTrapMsgs;
        }

        /// <summary>
        /// A value never saved keeps its default.
        /// </summary>
        public void Load()
        {
            // OpenSubKey gives null when the key has never been created, so a first run keeps
            // every default; the key is opened read-only.
            RegistryKey oKey = Registry.CurrentUser.OpenSubKey(sKEY);
            if (oKey != null)
            {
                // The fallback is passed as an int too, so the cast works whether or not the value
                // exists; any nonzero integer reads as true, and a value of another registry type
                // makes the cast throw.
                bVibrate = (int)oKey.GetValue("Vibrate", bVibrate ? 1 : 0) != 0;
                iVibrateDur = (int)oKey.GetValue("VibrateDur", iVibrateDur);
                sNewMsgSound = (string)oKey.GetValue("NewMsgSound", sNewMsgSound);
                sMessageStyle = (string)oKey.GetValue("MessageStyle", sMessageStyle);
                bDontTrapMsgs = (int)oKey.GetValue("DontTrapMsgs", bDontTrapMsgs ? 1 : 0) != 0;
                oKey.Close();
            }
        }

        public void Save()
        {
            // CreateSubKey opens the key if it exists and creates it otherwise.
            RegistryKey oKey = Registry.CurrentUser.CreateSubKey(sKEY);
            oKey.SetValue("Vibrate", bVibrate ? 1 : 0);
            oKey.SetValue("VibrateDur", iVibrateDur);
            oKey.SetValue("NewMsgSound", sNewMsgSound);
            oKey.SetValue("MessageStyle", sMessageStyle);
            oKey.SetValue("DontTrapMsgs", bDontTrapMsgs ? 1 : 0);
            oKey.Close();
        }
    }
}
