// Stands in for the phone's state: state.txt in the phone's folder, read each time a property is
// read, so a running program sees a change.
using System.IO;

namespace Microsoft.WindowsMobile.Status
{
    public static class SystemState
    {
        public static string OwnerPhoneNumber
        {
            get { return Read("OwnerPhoneNumber", ""); }
        }

        public static int PhoneActiveCallCount
        {
            get { return int.Parse(Read("PhoneActiveCallCount", "0")); }
        }

        public static bool PhoneRingerOff
        {
            get { return bool.Parse(Read("PhoneRingerOff", "False")); }
        }

        /// <summary>
        /// The value of a "Name=value" line; sDefault when the line or the file is missing.
        /// </summary>
        static string Read(string sName, string sDefault)
        {
            string sFile = Device.Path("state.txt");
            if (File.Exists(sFile))
            {
                foreach (string sLine in File.ReadAllLines(sFile))
                {
                    if (sLine.StartsWith(sName + "="))
                    {
                        return sLine.Substring(sName.Length + 1).Trim();
                    }
                }
            }
            return sDefault;
        }
    }
}
