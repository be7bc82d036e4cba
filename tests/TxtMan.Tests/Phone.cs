using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TxtMan.Tests
{
    /// <summary>
    /// Runs the program on a fresh copy of the stand-in phone, with its own application-data
    /// folder, and drives its forms as a user would.
    /// </summary>
    static class Phone
    {
        public static readonly string sDevice;
        static readonly string sConfig;
        static MainForm oRunning;

        static Phone()
        {
            string sRoot = Path.Combine(Path.GetTempPath(), "TxtMan.Tests");
            string sShipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device");
            sDevice = Path.Combine(sRoot, "device");
            sConfig = Path.Combine(sRoot, "config");
            if (Directory.Exists(sRoot))
            {
                Directory.Delete(sRoot, true);
            }
            Directory.CreateDirectory(sDevice);
            foreach (string sFile in Directory.GetFiles(sShipped))
            {
                File.Copy(sFile, Path.Combine(sDevice, Path.GetFileName(sFile)));
            }
            Environment.SetEnvironmentVariable("WM_DEVICE", sDevice);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", sConfig);
            // As ./start does: the phone's \Windows is /Windows.
            if (!Directory.Exists("/Windows"))
            {
                Directory.CreateDirectory(Path.Combine(sShipped, "Windows", "Startup"));
                Process.Start("ln", "-sfn " + Path.Combine(sShipped, "Windows") + " /Windows").WaitForExit();
            }
        }

        /// <summary>
        /// Ends the running main form, if any, clears the conversations, saved options and texts,
        /// and starts the main form.
        /// </summary>
        public static MainForm Start()
        {
            Stop();
            foreach (string sFolder in new string[] { sConfig, Path.Combine(sDevice, "incoming"), Path.Combine(sDevice, "inbox"), Path.Combine(sDevice, "outbox") })
            {
                if (Directory.Exists(sFolder))
                {
                    Directory.Delete(sFolder, true);
                }
            }
            Registry.CurrentUser.DeleteSubKeyTree("Software\\TxtMan", false);
            Directory.CreateDirectory(Path.Combine(sConfig, "TxtMan", "CSS"));
            foreach (string sFile in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CSS")))
            {
                File.Copy(sFile, Path.Combine(sConfig, "TxtMan", "CSS", Path.GetFileName(sFile)));
            }
            return Restart();
        }

        /// <summary>
        /// Ends the running main form and starts another on the same data.
        /// </summary>
        public static MainForm Restart()
        {
            Stop();
            oRunning = new MainForm();
            oRunning.Show();
            Application.DoEvents();
            return oRunning;
        }

        static void Stop()
        {
            if (oRunning != null)
            {
                ((IDisposable)Get(oRunning, "oInterceptor")).Dispose();
                oRunning.Dispose();
            }
        }

        /// <summary>
        /// Drops a text into the phone's incoming folder and waits until the radio has taken it.
        /// </summary>
        public static void Receive(string sFrom, string sName, string sBody)
        {
            string sIncoming = Directory.CreateDirectory(Path.Combine(sDevice, "incoming")).FullName;
            string sFile = Path.Combine(sIncoming, DateTime.Now.Ticks + ".txt");
            File.WriteAllText(sFile, sFrom + "\n" + sName + "\n" + sBody + "\n");
            Assert.True(Pump(() => !File.Exists(sFile)), "the text was not taken");
        }

        public static bool Pump(Func<bool> bDone)
        {
            DateTime dtEnd = DateTime.Now.AddSeconds(10);
            while (!bDone() && DateTime.Now < dtEnd)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return bDone();
        }

        /// <summary>
        /// Runs oAnswer on the first modal form that opens (a dialog or a message box), as a
        /// user answering it would.
        /// </summary>
        public static void Answer(Action<Form> oAnswer)
        {
            Timer oTimer = new Timer();
            oTimer.Interval = 100;
            oTimer.Tick += delegate
            {
                foreach (Form oForm in Application.OpenForms)
                {
                    if (oForm.Modal)
                    {
                        oTimer.Dispose();
                        oAnswer(oForm);
                        return;
                    }
                }
            };
            oTimer.Enabled = true;
        }

        public static object Get(object oObject, string sField)
        {
            return oObject.GetType().GetField(sField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oObject);
        }

        public static void Click(object oForm, string sMenu)
        {
            ((MenuItem)Get(oForm, sMenu)).PerformClick();
            Application.DoEvents();
        }

        public static ListView.ListViewItemCollection Rows(MainForm oForm)
        {
            return ((ListView)Get(oForm, "listThreads")).Items;
        }
    }
}
