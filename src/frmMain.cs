/*
 * Builds the settings window in code rather than from a designer file. InitializeComponent calls
 * AddSetting once per setting, and each call stacks a label and a text box on the next row and
 * keeps the box in a field. btnSave_Click later reads those fields back. The tests find the boxes
 * by the names AddSetting gives them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ExcelConverter.Properties;

namespace ExcelConverter
{
    /// <summary>
    /// The settings window, filled from Settings.Default when it opens. Save sets all eight
    /// settings, keeps them with Settings.Default.Save() and closes the window; closing it any
    /// other way changes nothing.
    /// </summary>
    public class frmMain : Form
    {
        private TextBox txtSourceExcelFile;
        private TextBox txtSourceFilePassword;
        private TextBox txtSheetsToConvert;
        private TextBox txtOutputDir;
        private TextBox txtFtpHost;
        private TextBox txtFtpUsername;
        private TextBox txtFtpPassword;
        private TextBox txtFtpRemoteFolder;
        private Button btnSave;

        public frmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Making btnSave the AcceptButton means Enter in any box saves too. The Save button's
        /// fixed top of 232 assumes all eight rows were added before it.
        /// </summary>
        private void InitializeComponent()
        {
            txtSourceExcelFile = AddSetting("SourceExcelFile", "Source Excel File:", Settings.Default.SourceExcelFile);
            txtSourceFilePassword = AddSetting("SourceFilePassword", "Source File Password:", Settings.Default.SourceFilePassword);
            txtSourceFilePassword.PasswordChar = '*';
            txtSheetsToConvert = AddSetting("SheetsToConvert", "Sheets (a;b):", Settings.Default.SheetsToConvert);
            txtOutputDir = AddSetting("OutputDir", "Output Folder:", Settings.Default.OutputDir);
            txtFtpHost = AddSetting("FtpHost", "FTP Host:", Settings.Default.FtpHost);
            txtFtpUsername = AddSetting("FtpUsername", "FTP Username:", Settings.Default.FtpUsername);
            txtFtpPassword = AddSetting("FtpPassword", "FTP Password:", Settings.Default.FtpPassword);
            txtFtpPassword.PasswordChar = '*';
            txtFtpRemoteFolder = AddSetting("FtpRemoteFolder", "FTP Remote Folder:", Settings.Default.FtpRemoteFolder);

            btnSave = new Button();
            btnSave.Name = "btnSave";
            btnSave.Location = new Point(330, 232);
            btnSave.Size = new Size(75, 23);
            btnSave.Text = "&Save";
            btnSave.Click += new EventHandler(btnSave_Click);
            Controls.Add(btnSave);

            AcceptButton = btnSave;
            ClientSize = new Size(415, 265);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "frmMain";
            Text = "Excel Converter Settings";
        }

        /// <summary>Adds a label and a text box on the next row.</summary>
        private TextBox AddSetting(string name, string label, string value)
        {
            // Each earlier call added two controls, so Count / 2 is this row's index. For the
            // third setting, Count is 4 and top = 8 + 2 * 28 = 64. For the eighth, Count is 14 and
            // top is 204, which leaves room for the Save button at 232. Any control added before
            // these calls would shift every row down.
            int top = 8 + Controls.Count / 2 * 28;

            Label lblSetting = new Label();
            lblSetting.Name = "lbl" + name;
            lblSetting.Location = new Point(8, top + 3);
            lblSetting.Size = new Size(130, 20);
            lblSetting.Text = label;

            TextBox txtSetting = new TextBox();
            // Controls["txt" + name] can find the box by this name, as SettingsWindowTests does
            // with txtSheetsToConvert.
            txtSetting.Name = "txt" + name;
            txtSetting.Location = new Point(140, top);
            txtSetting.Size = new Size(265, 20);
            txtSetting.Text = value;

            Controls.Add(lblSetting);
            Controls.Add(txtSetting);
            return txtSetting;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Settings.Default.SourceExcelFile = txtSourceExcelFile.Text;
            Settings.Default.SourceFilePassword = txtSourceFilePassword.Text;
            Settings.Default.SheetsToConvert = txtSheetsToConvert.Text;
            Settings.Default.OutputDir = txtOutputDir.Text;
            Settings.Default.FtpHost = txtFtpHost.Text;
            Settings.Default.FtpUsername = txtFtpUsername.Text;
            Settings.Default.FtpPassword = txtFtpPassword.Text;
            Settings.Default.FtpRemoteFolder = txtFtpRemoteFolder.Text;
            // The properties above change Settings.Default in memory at once; Save() is what keeps
            // them for the next start.
            Settings.Default.Save();
            Close();
        }
    }
}
