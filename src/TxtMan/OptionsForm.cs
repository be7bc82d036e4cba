/*
 * Shows and edits the app's settings. On load it reads an Options object, fills the style and
 * sound lists from the .css files under application data and the .wav files in \Windows, and sets
 * each control from the stored values. Changing the sound or the vibration length plays a preview.
 * Save builds a new Options from the controls, persists it, creates or deletes a startup shortcut
 * file and hands the result to the owning MainForm; Save and Cancel both dispose the form.
 */
using System;
using System.Windows.Forms;

namespace TxtMan
{
    public class OptionsForm : Form
    {
        /// <summary>
        /// Released in Dispose; InitializeComponent never assigns it, so it stays null here.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuSave;
        private System.Windows.Forms.MenuItem menuCancel;
        private System.Windows.Forms.CheckBox cboxVibrate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox ddSound;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Holds the settings read in OptionsForm_Load; menuSave_Click replaces it with a new
        /// object built from the controls.
        /// </summary>
        private Options oOptions;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox ddStyle;
        private System.Windows.Forms.CheckBox cboxDontTrap;
        private System.Windows.Forms.ComboBox ddVibrateDur;
        /// <summary>
        /// Taken from Owner on load; Save writes the new options into it and calls its LoadOptions.
        /// </summary>
        private MainForm oMainForm;
        private string sShortCut;
        private CheckBox cboxStartup;

        public OptionsForm()
        {
            InitializeComponent();
            // Concatenating the enum value inserts its name rather than a folder path, giving
            // \Windows\Startup\TxtMan.lnk; whether this file exists is what the startup checkbox
            // shows.
            sShortCut = "\\Windows\\" + System.Environment.SpecialFolder.Startup + "\\TxtMan.lnk";
        }

        private void OptionsForm_Load(object sender, EventArgs e)
        {
            // The cast throws unless the form was shown with a MainForm as Owner, and Save depends
            // on this reference.
            this.oMainForm = (MainForm)this.Owner;
            oOptions = new Options();
            oOptions.Load();
            // The lists are filled first because the selection code below searches their Items for
            // the stored names.
            ddStyle.DataSource = GetCSSFiles();
            ddSound.DataSource = GetWAVFiles();
            this.cboxVibrate.Checked = oOptions.Vibrate;
            this.cboxDontTrap.Checked = oOptions.DontTrapMsgs;
            // Indexes follow the Items order set in InitializeComponent (Short, Medium, Long); a
            // stored duration that is none of the three shows as Medium.
            switch (oOptions.VibrateDur)
            {
                case (int)VibrateDuration.Short:
                    this.ddVibrateDur.SelectedIndex = 0;
                    break;
                case (int)VibrateDuration.Medium:
                    this.ddVibrateDur.SelectedIndex = 1;
                    break;
                case (int)VibrateDuration.Long:
                    this.ddVibrateDur.SelectedIndex = 2;
                    break;
                default:
                    this.ddVibrateDur.SelectedIndex = 1;
                    break;
            }

            // Stored names carry no extension, matching what GetWAVFiles puts in the list; an
            // unknown name falls back to the first, alphabetically smallest entry.
            if (this.ddSound.Items.Contains(oOptions.NewMsgSound))
                this.ddSound.SelectedIndex = this.ddSound.Items.IndexOf(oOptions.NewMsgSound);
            else
                this.ddSound.SelectedIndex = 0;

            if (this.ddStyle.Items.Contains(oOptions.MessageStyle))
                this.ddStyle.SelectedIndex = this.ddStyle.Items.IndexOf(oOptions.MessageStyle);
            else
                this.ddStyle.SelectedIndex = 0;

            if (System.IO.File.Exists(sShortCut))
                this.cboxStartup.Checked = true;
            else
                this.cboxStartup.Checked = false;


            // Hooked up only after the initial selections above, so setting SelectedIndex during
            // load plays no sound and does not vibrate.
            this.ddVibrateDur.SelectedIndexChanged += new System.EventHandler(this.ddVibrateDur_SelectedIndexChanged);
            this.ddSound.SelectedIndexChanged += new System.EventHandler(this.ddSound_SelectedIndexChanged);
        }

        /// <summary>
        /// Returns the base names of the .css files in TxtMan\CSS under application data, sorted,
        /// so chat.css becomes chat; Directory.GetFiles throws if that folder does not exist.
        /// </summary>
        private System.Collections.ArrayList GetCSSFiles()
        {
            string sPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\TxtMan\\CSS\\";
            string[] sFiles = System.IO.Directory.GetFiles(sPath, "*.css");
            System.Collections.ArrayList aFiles = new System.Collections.ArrayList(sFiles.Length);
            for (int i = 0; i < sFiles.Length; i++)
            {
                aFiles.Add(System.IO.Path.GetFileNameWithoutExtension(sFiles[i]));
            }

            aFiles.Sort();

            return aFiles;
        }
        /// <summary>
        /// Same as GetCSSFiles for the .wav files directly in \Windows;
        /// ddSound_SelectedIndexChanged rebuilds the full path from these names.
        /// </summary>
        private System.Collections.ArrayList GetWAVFiles()
        {
            string[] sFiles = System.IO.Directory.GetFiles("\\Windows", "*.wav");
            System.Collections.ArrayList aFiles = new System.Collections.ArrayList(sFiles.Length);
            for (int i = 0; i < sFiles.Length; i++)
            {
                aFiles.Add(System.IO.Path.GetFileNameWithoutExtension(sFiles[i]));
            }

            aFiles.Sort();

            return aFiles;
        }

        /// <summary>
        /// Discards the edits: nothing is saved and the owner is not told.
        /// </summary>
        private void menuCancel_Click(object sender, EventArgs e)
        {
            this.Hide();
            this.Dispose();
        }

        private void menuSave_Click(object sender, EventArgs e)
        {
            // Builds a new Options from the controls instead of reusing the one read in
            // OptionsForm_Load.
            oOptions = new Options();
            oOptions.SetVibrate(cboxVibrate.Checked);
            // With a plain string list as DataSource, SelectedValue is the selected name itself,
            // without extension.
            oOptions.SetNewMsgSound(ddSound.SelectedValue.ToString());
            oOptions.SetMessageStyle(ddStyle.SelectedValue.ToString());
            oOptions.SetDontTrapMsgs(cboxDontTrap.Checked);

            // Matches on the display text, so these strings must equal the Items added in
            // InitializeComponent; any other text saves Short.
            switch (ddVibrateDur.Text)
            {
                case "Short":
                    oOptions.SetVibrateDur((int)VibrateDuration.Short);
                    break;
                case "Medium":
                    oOptions.SetVibrateDur((int)VibrateDuration.Medium);
                    break;
                case "Long":
                    oOptions.SetVibrateDur((int)VibrateDuration.Long);
                    break;
                default:
                    oOptions.SetVibrateDur((int)VibrateDuration.Short);
                    break;
            }

            // Settings are saved before the shortcut step, so a shortcut failure below still
            // leaves them saved.
            oOptions.Save();
            if (this.cboxStartup.Checked)
            {
                // An existing file is left as it is; otherwise a one-line text file naming the
                // installed executable is written, and a failure only shows a message.
                if (!System.IO.File.Exists(this.sShortCut))
                {
                    try
                    {
                        System.IO.StreamWriter sw = System.IO.File.CreateText(this.sShortCut);
                        sw.WriteLine("34#\"\\Program Files\\TxtMan\\TxtMan.exe\"");
                        sw.Close();
                    }
                    catch (Exception)
                    {
                        System.Windows.Forms.MessageBox.Show("Unable to create shortcut at " + this.sShortCut);
                    }
                }
            }
            else
            {
                try
                {
                    // File.Delete does not throw for a missing file, and any other error is
                    // ignored, so unchecking never blocks the save.
                    System.IO.File.Delete(this.sShortCut);
                }
                catch (Exception)
                {
                }
            }

            // The owner gets the new object and reapplies it before this form goes away.
            oMainForm.oOptions = oOptions;
            oMainForm.LoadOptions();

            this.Hide();
            this.Dispose();
        }

        private void ddSound_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the path from the shown name, using the same folder and the extension that
            // GetWAVFiles stripped.
            Sound oSound = new Sound("\\Windows\\" + this.ddSound.Text + ".wav");
            oSound.Play();

        }
        private void ddVibrateDur_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Previews the chosen length; text other than the three items plays nothing.
            switch (ddVibrateDur.Text)
            {
                case "Short":
                    OpenNETCF.Notification.Vibrate.Play((int)VibrateDuration.Short);
                    break;
                case "Medium":
                    OpenNETCF.Notification.Vibrate.Play((int)VibrateDuration.Medium);
                    break;
                case "Long":
                    OpenNETCF.Notification.Vibrate.Play((int)VibrateDuration.Long);
                    break;
                default:
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the menu and controls. The item order Short, Medium, Long in ddVibrateDur is
        /// what the indexes in OptionsForm_Load rely on. Only Load and the two menu Click handlers
        /// are wired here; the list change handlers are wired at the end of OptionsForm_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuSave = new System.Windows.Forms.MenuItem();
            this.menuCancel = new System.Windows.Forms.MenuItem();
            this.cboxVibrate = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ddSound = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.ddStyle = new System.Windows.Forms.ComboBox();
            this.cboxDontTrap = new System.Windows.Forms.CheckBox();
            this.ddVibrateDur = new System.Windows.Forms.ComboBox();
            this.cboxStartup = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuSave);
            this.mainMenu1.MenuItems.Add(this.menuCancel);
            // 
            // menuSave
            // 
            this.menuSave.Text = "Save";
            this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
            // 
            // menuCancel
            // 
            this.menuCancel.Text = "Cancel";
            this.menuCancel.Click += new System.EventHandler(this.menuCancel_Click);
            // 
            // cboxVibrate
            // 
            this.cboxVibrate.Checked = true;
            this.cboxVibrate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cboxVibrate.Font = new System.Drawing.Font("Segoe Condensed", 10F, System.Drawing.FontStyle.Bold);
            this.cboxVibrate.Location = new System.Drawing.Point(4, 4);
            this.cboxVibrate.Name = "cboxVibrate";
            this.cboxVibrate.Size = new System.Drawing.Size(206, 30);
            this.cboxVibrate.TabIndex = 1;
            this.cboxVibrate.Text = "Vibrate on new message";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(161, 30);
            this.label1.Text = "Vibration length";
            // 
            // ddSound
            // 
            this.ddSound.Location = new System.Drawing.Point(14, 137);
            this.ddSound.Name = "ddSound";
            this.ddSound.Size = new System.Drawing.Size(223, 30);
            this.ddSound.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 104);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(161, 30);
            this.label2.Text = "New message sound:";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Segoe Condensed", 10F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(4, 273);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(233, 84);
            this.label3.Text = "Check the box below to allow the built-in messaging program to receive a copy of all SMS messages (not recommended).";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(4, 170);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(206, 30);
            this.label4.Text = "Message formatting style:";
            // 
            // ddStyle
            // 
            this.ddStyle.Items.Add("Sender Only");
            this.ddStyle.Location = new System.Drawing.Point(14, 203);
            this.ddStyle.Name = "ddStyle";
            this.ddStyle.Size = new System.Drawing.Size(223, 30);
            this.ddStyle.TabIndex = 4;
            // 
            // cboxDontTrap
            // 
            this.cboxDontTrap.Font = new System.Drawing.Font("Segoe Condensed", 10F, System.Drawing.FontStyle.Bold);
            this.cboxDontTrap.Location = new System.Drawing.Point(3, 360);
            this.cboxDontTrap.Name = "cboxDontTrap";
            this.cboxDontTrap.Size = new System.Drawing.Size(205, 26);
            this.cboxDontTrap.TabIndex = 6;
            this.cboxDontTrap.Text = "Don't trap SMS messages";
            // 
            // ddVibrateDur
            // 
            this.ddVibrateDur.Items.Add("Short");
            this.ddVibrateDur.Items.Add("Medium");
            this.ddVibrateDur.Items.Add("Long");
            this.ddVibrateDur.Location = new System.Drawing.Point(14, 71);
            this.ddVibrateDur.Name = "ddVibrateDur";
            this.ddVibrateDur.Size = new System.Drawing.Size(223, 30);
            this.ddVibrateDur.TabIndex = 2;
            // 
            // cboxStartup
            // 
            this.cboxStartup.Font = new System.Drawing.Font("Segoe Condensed", 10F, System.Drawing.FontStyle.Bold);
            this.cboxStartup.Location = new System.Drawing.Point(4, 240);
            this.cboxStartup.Name = "cboxStartup";
            this.cboxStartup.Size = new System.Drawing.Size(233, 30);
            this.cboxStartup.TabIndex = 5;
            this.cboxStartup.Text = "Run TxtMan on startup";
            // 
            // OptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(320, 400);
            this.Controls.Add(this.cboxStartup);
            this.Controls.Add(this.ddVibrateDur);
            this.Controls.Add(this.cboxDontTrap);
            this.Controls.Add(this.ddStyle);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ddSound);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboxVibrate);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Menu = this.mainMenu1;
            this.Name = "OptionsForm";
            this.Text = "Options";
            this.Load += new System.EventHandler(this.OptionsForm_Load);
            this.ResumeLayout(false);
        }
    }
}
