// Stands in for the phone: the phone is the folder that the environment variable WM_DEVICE names.
using System;
using System.IO;

namespace Microsoft.WindowsMobile
{
    static class Device
    {
        /// <summary>
        /// A file or folder of the phone, such as "contacts.txt" or "incoming".
        /// </summary>
        public static string Path(string sName)
        {
            return System.IO.Path.Combine(Environment.GetEnvironmentVariable("WM_DEVICE"), sName);
        }

        /// <summary>
        /// A folder that runs fill, created when it is first used.
        /// </summary>
        public static string Folder(string sName)
        {
            return Directory.CreateDirectory(Path(sName)).FullName;
        }
    }
}
