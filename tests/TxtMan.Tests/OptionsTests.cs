/*
 * Checks that the registry-backed options start at their defaults, that saved options take effect
 * when the app starts again, and that the options screen lists the sounds and styles. It also
 * checks that the screen saves each choice back and adds or removes the startup shortcut.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TxtMan.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void SavedOptionsAreInForceFromTheStart()
        {
            Phone.Start();
            Options oDefaults = new Options();
            oDefaults.Load();
            // Load on a fresh start keeps the defaults, and the Medium vibration default reads as
            // 1000.
            Assert.Equal(new object[] { true, 1000, "Sender Only", false }, new object[] { oDefaults.Vibrate, oDefaults.VibrateDur, oDefaults.MessageStyle, oDefaults.DontTrapMsgs });
            // The default Notify sound must exist as \Windows\Notify.wav.
            Assert.True(File.Exists(oDefaults.NewMsgSoundFullPath));

            Options oOptions = new Options();
            oOptions.SetVibrate(false);
            oOptions.SetVibrateDur(500);
            oOptions.SetNewMsgSound("Chime");
            oOptions.SetMessageStyle("Sender and Time");
            oOptions.SetDontTrapMsgs(true);
            // These are saved before the restart, and the new MainForm picks them up as it starts.
            oOptions.Save();
            MainForm oForm = Phone.Restart();
            Assert.Equal(new object[] { false, 500, "\\Windows\\Chime.wav", "Sender and Time", true },
                new object[] { oForm.oOptions.Vibrate, oForm.oOptions.VibrateDur, oForm.oOptions.NewMsgSoundFullPath, oForm.oOptions.MessageStyle, oForm.oOptions.DontTrapMsgs });
            // The sound object held by the form already has the saved full path.
            Assert.Equal("\\Windows\\Chime.wav", Phone.Get(Phone.Get(oForm, "oSound"), "sPath"));
            // Not trapped, the text stays in the phone's inbox.
            Phone.Receive("5559876543", "Bob", "Kept");
            Assert.Single(Directory.GetFiles(Path.Combine(Phone.sDevice, "inbox")));
        }

        static OptionsForm Open(MainForm oForm)
        {
            Phone.Click(oForm, "menuOptions");
            return (OptionsForm)Phone.Get(oForm, "oOptionsForm");
        }

        static T Control<T>(OptionsForm oOptionsForm, string sName)
        {
            return (T)Phone.Get(oOptionsForm, sName);
        }

        [Fact]
        public void TheOptionsScreenSavesEveryChoiceAndTheShortcut()
        {
            MainForm oForm = Phone.Start();
            OptionsForm oOptionsForm = Open(oForm);
            ComboBox ddSound = Control<ComboBox>(oOptionsForm, "ddSound");
            ComboBox ddStyle = Control<ComboBox>(oOptionsForm, "ddStyle");
            // Sounds are listed by name without the .wav extension and styles by their names, each
            // here in alphabetical order.
            Assert.Equal(new object[] { "Alarm", "Chime", "Notify" }, ddSound.Items.Cast<object>());
            Assert.Equal(new object[] { "Sender and Time", "Sender Only" }, ddStyle.Items.Cast<object>());
            // The current option is preselected.
            Assert.Equal("Notify", ddSound.Text);
            ddSound.SelectedIndex = 1;
            ddStyle.SelectedIndex = 0;
            // Index 2 is the duration shown as "Long" when the screen reopens.
            Control<ComboBox>(oOptionsForm, "ddVibrateDur").SelectedIndex = 2;
            Control<CheckBox>(oOptionsForm, "cboxVibrate").Checked = false;
            Control<CheckBox>(oOptionsForm, "cboxDontTrap").Checked = true;
            // Checking this makes Save create the startup shortcut, and unchecking it later makes
            // Save remove it.
            Control<CheckBox>(oOptionsForm, "cboxStartup").Checked = true;
            Phone.Click(oOptionsForm, "menuSave");
            Assert.True(File.Exists("/Windows/Startup/TxtMan.lnk"));
            // Save also updates the options the running MainForm uses, without a restart.
            Assert.Equal("Chime", oForm.oOptions.NewMsgSound);

            oOptionsForm = Open(oForm);
            // A reopened screen shows every value just saved.
            Assert.Equal(new object[] { "Chime", "Sender and Time", "Long", false, true, true },
                new object[] { Control<ComboBox>(oOptionsForm, "ddSound").Text, Control<ComboBox>(oOptionsForm, "ddStyle").Text,
                    Control<ComboBox>(oOptionsForm, "ddVibrateDur").Text, Control<CheckBox>(oOptionsForm, "cboxVibrate").Checked,
                    Control<CheckBox>(oOptionsForm, "cboxDontTrap").Checked, Control<CheckBox>(oOptionsForm, "cboxStartup").Checked });
            Control<CheckBox>(oOptionsForm, "cboxStartup").Checked = false;
            Phone.Click(oOptionsForm, "menuSave");
            Assert.False(File.Exists("/Windows/Startup/TxtMan.lnk"));
        }
    }
}
