/*
 * Runs as a tray application that watches one Excel workbook, publishes chosen worksheets as
 * static HTML pages, builds index.php from a template and uploads everything by FTP. The
 * constructor builds the tray icon, menu, timer and BackgroundWorker, reads the settings, starts a
 * first run and then enables the timer. Each tick compares the workbook's last write time with
 * lastUpdate and starts a new run when it is newer. A run executes GenerateHtml, UpdateIndexFile
 * and UploadFiles in that order on the worker, and the "ok" or "failed" result is turned into a
 * balloon tip and a menu reset on the UI thread. The fields filled by ReadSettings are shared by
 * the UI thread and the worker, and the tick and Refresh handlers start a run only while the
 * worker is idle.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

using Microsoft.Win32;

using ExcelConverter.Properties;


namespace ExcelConverter
{
    /// <summary>
    /// Has no main form, so the message loop started by Application.Run lasts until ExitThread is
    /// called from the Exit menu.
    /// </summary>
    public class frmExcelConverter : ApplicationContext
    {

        /// <summary>
        /// Filled from the SheetsToConvert setting split on ';', so "Sales;Costs" gives {"Sales",
        /// "Costs"}. Sheet names are matched exactly and case-sensitively. An empty setting gives
        /// {""}.
        /// </summary>
        private string[] strSheetsToConvert;
        private string strSourcePath = string.Empty;
        private string strOutputDir = string.Empty;
        private string strSourceFilePassword = string.Empty;
        /// <summary>
        /// Write time of the last workbook version a run was started for. It is persisted as
        /// Settings.LastUpdate, so the tick comparison carries over a restart.
        /// </summary>
        private DateTime lastUpdate = DateTime.MinValue;
        


        private IContainer components;
        private NotifyIcon icoNotify;
        private ContextMenuStrip mnuContext;
        private ToolStripMenuItem showToolStripMenuItem;
        private ToolStripMenuItem refreshFilesToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private Timer tmrExcelMonitor;
        private BackgroundWorker htmlWorker;
        private ToolStripMenuItem cancelProcessingToolStripMenuItem;
        /// <summary>
        /// The single open frmMain, or null when none is open; ShowForm reuses it and
        /// mainForm_Closed clears it.
        /// </summary>
        private Form mainForm;

        public frmExcelConverter()
        {

            // Must run before RunConversion, which uses the menu items, the tray icon and the
            // worker created here.
            InitializeContext();

            try
            {
                ReadSettings();
                // RunWorkerAsync returns at once, so the timer is enabled while this first run is
                // still busy, and ticks are skipped through IsBusy until it ends.
                RunConversion();
                tmrExcelMonitor.Enabled = true;

                // Without a stored time, the first tick would find the write time greater than
                // MinValue and convert the same file a second time.
                if (lastUpdate == DateTime.MinValue)
                {
					// store last modified date before first conversion

                    if (File.Exists(strSourcePath))
                    {
                        lastUpdate = File.GetLastWriteTime(strSourcePath);
                        Settings.Default.LastUpdate = lastUpdate;
                        Settings.Default.Save();
                    }

                }
                
            }
            catch (Exception)
            {
            }
           
        }

        private void InitializeContext()
        {
            // The container owns the icon, menu and timer, so Dispose releases them; htmlWorker is
            // not added to it.
            components = new Container();
            icoNotify = new NotifyIcon(components);
            mnuContext = new ContextMenuStrip(components);
            showToolStripMenuItem = new ToolStripMenuItem();
            refreshFilesToolStripMenuItem = new ToolStripMenuItem();
            cancelProcessingToolStripMenuItem = new ToolStripMenuItem();
            exitToolStripMenuItem = new ToolStripMenuItem();
            tmrExcelMonitor = new Timer(components);
            htmlWorker = new  BackgroundWorker();
            mnuContext.Items.AddRange(new ToolStripItem[] { showToolStripMenuItem, refreshFilesToolStripMenuItem, cancelProcessingToolStripMenuItem, exitToolStripMenuItem });
            mnuContext.Name = "mnuContext";
            mnuContext.Size = new System.Drawing.Size(137, 70);
            icoNotify.ContextMenuStrip = mnuContext;
            // App.ico must sit beside the executable. This call is outside the constructor's try
            // block, so a missing icon makes construction fail.
            icoNotify.Icon = new System.Drawing.Icon(Application.StartupPath + "\\App.ico");
            icoNotify.Text = "Excel Converter (Monitoring)";
            icoNotify.Visible = true;
            icoNotify.DoubleClick += new EventHandler(showContextMenuItem_Click);

            showToolStripMenuItem.Name = "showToolStripMenuItem";
            showToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            showToolStripMenuItem.Text = "&Show";
            showToolStripMenuItem.Click += new System.EventHandler(showContextMenuItem_Click);

            refreshFilesToolStripMenuItem.Name = "refreshFilesToolStripMenuItem";
            refreshFilesToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            refreshFilesToolStripMenuItem.Text = "&Refresh Files";
            refreshFilesToolStripMenuItem.Click += new System.EventHandler(refreshFilesContextMenuItem_Click);

            cancelProcessingToolStripMenuItem.Name = "cancelProcessingToolStripMenuItem";
            cancelProcessingToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            cancelProcessingToolStripMenuItem.Text = "&Cancel Processing";
            cancelProcessingToolStripMenuItem.Click += new System.EventHandler(cancelProcessingToolStripMenuItem_Click);
            // Hidden until RunConversion shows it; RunWorkerCompleted hides it again.
            cancelProcessingToolStripMenuItem.Visible = false;


            exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            exitToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            exitToolStripMenuItem.Text = "E&xit";
            exitToolStripMenuItem.Click += new System.EventHandler(exitContextMenuItem_Click);

            // Interval is not set, so the Timer's default applies; the timer stays disabled until
            // the constructor enables it.
            tmrExcelMonitor.Tick += new EventHandler(tmrExcelMonitor_Tick);

            // Both flags are required, otherwise CancelAsync and ReportProgress throw
            // InvalidOperationException.
            htmlWorker.WorkerSupportsCancellation = true;
            htmlWorker.WorkerReportsProgress = true;
            htmlWorker.DoWork +=new DoWorkEventHandler(htmlWorker_DoWork);
            htmlWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(htmlWorker_RunWorkerCompleted);
            htmlWorker.ProgressChanged += new ProgressChangedEventHandler(htmlWorker_ProgressChanged);
        }

        // background worker events
        #region Background Worker Methods

        private void htmlWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Raised on the UI thread that called RunWorkerAsync. For example, 2 of 4 pages sent
            // gives "Upload In Progress - 50% Complete".
            icoNotify.BalloonTipTitle = "Upload In Progress";
            icoNotify.BalloonTipText = e.ProgressPercentage + "% Complete";
            icoNotify.Text = "Upload In Progress - " + icoNotify.BalloonTipText;
        }

        private void cancelProcessingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only sets CancellationPending. The work stops at the next check, after GenerateHtml
            // or before the next page upload, so the step in progress still finishes.
            htmlWorker.CancelAsync();
        }

        /// <summary>
        /// Starts a run when the source workbook was written after lastUpdate. A change made while
        /// a run is busy is picked up by a later tick.
        /// </summary>
        private void tmrExcelMonitor_Tick(object sender, EventArgs e)
        {
            // Starting while busy would make RunWorkerAsync throw, and the skipped change is still
            // newer than lastUpdate on a later tick.
            if (htmlWorker.IsBusy || !File.Exists(strSourcePath))
            {
                return;
            }

            DateTime lastWrite = File.GetLastWriteTime(strSourcePath);
            // Equal times do not trigger a run. lastUpdate is saved before the run, so a failed
            // run is not retried until the file is written again.
            if (lastWrite > lastUpdate)
            {
                lastUpdate = lastWrite;
                Settings.Default.LastUpdate = lastUpdate;
                Settings.Default.Save();
                RunConversion();
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread; its result is read in htmlWorker_RunWorkerCompleted.
        /// </summary>
        private void htmlWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // run html conversion first.
            List<string> lstConverted = GenerateHtml();
            // GenerateHtml never checks cancellation, so a cancel request is only honoured once
            // every sheet has been published.
            if (htmlWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // null means the source was missing or conversion threw. An empty list, where no sheet
            // matched, still builds the index and uploads.
            if (lstConverted != null)
            {
                // Must come before UploadFiles, which sends index.php from the startup folder
                // after the pages.
                UpdateIndexFile(lstConverted);
                // ftp uploader
                if (!UploadFiles(lstConverted))
                {
                    // A false result caused by cancellation reports Cancelled; any other false
                    // result reports "failed".
                    e.Cancel = htmlWorker.CancellationPending;
                    e.Result = "failed";
                    return;
                }

                e.Result = "ok";
            }
            else
            {
                e.Result = "failed";
                LogInfo("No Html files has been generated, Upload process aborted.", EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Every "&lt;!--includes--&gt;" marker in template.php is replaced by one div per page,
        /// for example "C:\ConvertedHTML\Sales.html" becomes &lt;div class='contentdiv'&gt;&lt;?php
        /// include_once "Sales.html"; ?&gt;&lt;/div&gt;. Only the file name is used, so the pages
        /// must be uploaded into the same remote folder as index.php. An empty list replaces the
        /// marker with nothing. If the template can't be read, the error is logged and no index.php is
        /// written.
        /// </summary>
        private void UpdateIndexFile(List<string> convertedFiles)
        {
            try
            {
                string strIndexFile = File.ReadAllText(Application.StartupPath + "\\template.php");
                StringBuilder stbIncludes = new StringBuilder();
                foreach (string strFile in convertedFiles)
                {
                    // Path.GetFileName drops the local folder, leaving only the page's file name.
                    stbIncludes.Append(string.Format("<div class='contentdiv'><?php include_once \"{0}\"; ?></div>", Path.GetFileName(strFile)));
                    stbIncludes.Append("\n");
                }

                // String.Replace substitutes every marker, and any existing index.php is
                // overwritten.
                File.WriteAllText(Application.StartupPath + "\\index.php", strIndexFile.Replace("<!--includes-->", stbIncludes.ToString()));
            }
            catch(Exception ex)
            {
                LogError(ex);
            }
        }

        /// <summary>
        /// Runs on the UI thread, so it can update the tray icon and menu directly.
        /// </summary>
        private void htmlWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Result throws on a cancelled run, so Cancelled is tested first.
            if (e.Cancelled)
            {
                icoNotify.ShowBalloonTip(5000, "Processing Cancelled", "Converting/Uploading the selected sheets has been cancelled.", ToolTipIcon.Warning);
            }
            else if ((string)e.Result == "failed")
            {
                icoNotify.ShowBalloonTip(5000, "Conversion Failed!!", "Excel Converter Failed to Convert/Upload Selected Sheets, Please check log files for more information.", ToolTipIcon.Error);
            }
            else
            {
                icoNotify.ShowBalloonTip(5000, "Conversion Complete", "Selected sheets has been converted and uploaded successfully.", ToolTipIcon.Info);
            }

            icoNotify.Text = "Monitoring";
            cancelProcessingToolStripMenuItem.Visible = false;

            // Re-enables Refresh, which RunConversion disabled for the length of the run.
            refreshFilesToolStripMenuItem.Enabled = true;
           
        }

        #endregion


        protected override void Dispose(bool disposing)
        {
            // Only the container is disposed; htmlWorker and mainForm are handled elsewhere.
            if (disposing && (components != null))
                components.Dispose();
        }

        private void showContextMenuItem_Click(object sender, EventArgs e)
        {
            ShowForm();
        }

        private void exitContextMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to exit Excel Converter ?", "Exit Excel Converter", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Ends the message loop through ExitThreadCore below, which closes frmMain first.
                ExitThread();
            }
        }

        private void refreshFilesContextMenuItem_Click(object sender, EventArgs e)
        {
            // Ignored while busy because RunWorkerAsync throws on a busy worker.
            if (htmlWorker.IsBusy)
            {
                return;
            }

            RunConversion();
        }

        private void ShowForm()
        {
            // Keeps at most one frmMain open; a second Show only brings the existing one to the
            // front.
            if (mainForm == null)
            {
                mainForm = new frmMain();
                mainForm.Show();
                mainForm.Closed += new EventHandler(mainForm_Closed);
            }
            else
            {
                mainForm.Activate();
            }
        }

        private void mainForm_Closed(object sender, EventArgs e)
        {
            mainForm = null;
        }

        protected override void ExitThreadCore()
        {
            // Closing the form before the base call lets mainForm_Closed clear the field while the
            // loop still runs.
            if (mainForm != null)
            {
                mainForm.Close();
            }

            base.ExitThreadCore();
        }

        /// <summary>
        /// Returns the published page paths in workbook sheet order, or null when the source file
        /// is missing or an error occurs outside the per-sheet loop. A sheet whose publish throws
        /// is skipped and left out of the list.
        /// </summary>
        private List<string> GenerateHtml()
        {
            List<string> lstGeneratedFiles = new List<string>();
            using (VkExcel xlConv = new VkExcel(false))//for background run
            {
                try
                {
                    LogInfo("Conversion Started", EventLogEntryType.Information);

                    // Returning here still runs the finally block, which closes the workbook and
                    // quits Excel.
                    if (!File.Exists(strSourcePath))
                    {
                        LogInfo("Source Excel File doesn't exists", EventLogEntryType.Error);
                        return null;	// no excel files - exit
                    }

                    xlConv.OpenFile(strSourcePath, strSourceFilePassword);
                    xlConv.GetExcelSheets();

                    xlConv.ExcelApp.DefaultSaveFormat = Microsoft.Office.Interop.Excel.XlFileFormat.xlHtml;
                    // Puts each page's images and other support files in a "<page>_files" folder
                    // beside it; UploadFiles looks for exactly that name.
                    xlConv.ExcelApp.DefaultWebOptions.OrganizeInFolder = true;
                    xlConv.ExcelApp.DefaultWebOptions.RelyOnCSS = true;
                    xlConv.ExcelApp.DefaultWebOptions.SaveHiddenData = false;
                    xlConv.ExcelApp.DefaultWebOptions.AllowPNG = true;
                    xlConv.ExcelApp.DefaultWebOptions.CheckIfOfficeIsHTMLEditor = false;
                    xlConv.ExcelApp.DefaultWebOptions.RelyOnVML = false;


                    if (xlConv.ExcelSheets != null)
                    {
                        string strSaveFilePath = string.Empty;

                        //saving each excel sheet 1 by 1 as a HTML file individually.
                        if (!Directory.Exists(strOutputDir))
                        {
                            Directory.CreateDirectory(strOutputDir);
                        }

                        // Excel collections are 1-based, hence the loop runs from 1 through Count.
                        for (int count = 1; count <= xlConv.ExcelSheets.Count; count++)
                        {
                            try
                            {
                                Microsoft.Office.Interop.Excel.Worksheet xlWksht = (Microsoft.Office.Interop.Excel.Worksheet)xlConv.ExcelSheets[count];

                                // Sheets not named in the setting are skipped.
                                if(Array.IndexOf(strSheetsToConvert, xlWksht.Name) > -1)
                                {
                                    // For example, OutputDir "C:\ConvertedHTML" and sheet "Sales"
                                    // give "C:\ConvertedHTML\Sales.html".
                                    strSaveFilePath = strOutputDir + "\\" + xlWksht.Name + ".html";

                                    // Publishes the whole sheet as static HTML inside a div with
                                    // id "div_" plus the sheet name, and with an empty title.
                                    Microsoft.Office.Interop.Excel.PublishObject pbo = xlConv.ExcelApp.ActiveWorkbook.PublishObjects.Add(Microsoft.Office.Interop.Excel.XlSourceType.xlSourceSheet,
                                                strSaveFilePath,
                                                xlWksht.Name, "", Microsoft.Office.Interop.Excel.XlHtmlType.xlHtmlStatic, "div_" + xlWksht.Name, string.Empty);
                                    // Passing true makes Excel replace an existing file of the
                                    // same name.
                                    pbo.Publish(true);

                                    // Added before the cleanup, so a failure while rewriting the
                                    // page still leaves its path in the list.
                                    lstGeneratedFiles.Add(strSaveFilePath);

                                    //clean up saved html
                                    string strCleanedHtml = File.ReadAllText(strSaveFilePath).Replace("<!--[if !excel]>&nbsp;&nbsp;<![endif]-->", string.Empty);
                                    File.WriteAllText(strSaveFilePath, strCleanedHtml);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                    LogInfo("HTML Conversion Complete, Starting Upload Process..", EventLogEntryType.SuccessAudit);
                    icoNotify.ShowBalloonTip(3000, "HTML Conversion Complete:", "Selected Sheets Has been Converted to Html Successfully, Starting Upload Process..", ToolTipIcon.Info);
                    return lstGeneratedFiles;
                }
                catch (Exception)
                {
                    return null;
                }
                finally
                {
                    // Closes the workbook, then quits Excel, then calls stopExcel, in that order.
                    xlConv.CloseFile();
                    xlConv.ExcelApp.Quit();
                    if (xlConv != null)
                        xlConv.stopExcel();
                }
            }
        }

        /// <summary>
        /// Uses port 21 in passive mode. Any exception is logged and aborts the whole upload, which
        /// closes the connection and returns false.
        /// Pages, index.php and the slider files go into FtpRemoteFolder, and each support folder
        /// becomes a subfolder of it.
        /// </summary>
        private bool UploadFiles(List<string> convertedFiles)
        {
            FTPClient.FTPConnection ftp = new FTPClient.FTPConnection();
            try
            {
                ftp.LogMessages = true;
                ftp.Open(Settings.Default.FtpHost, 21, Settings.Default.FtpUsername, Settings.Default.FtpPassword, FTPClient.FTPMode.Passive);
                // With FtpRemoteFolder "web" this is "/web", so a support file goes to
                // "/web/Sales_files/image001.png".
                string strRemoteBaseFolder = "/" + Settings.Default.FtpRemoteFolder;
                ftp.MakeDir(Settings.Default.FtpRemoteFolder);
                // Pages are sent without a remote path once this folder is current, which is how
                // they end up in it.
                ftp.SetCurrentDirectory(Settings.Default.FtpRemoteFolder);
                string strRemotePath = string.Empty;
                int fileCount = 0;
                foreach (string strFile in convertedFiles)
                {
                    // a cancelled run stops before the next file
                    if (htmlWorker.CancellationPending)
                    {
                        ftp.Close();
                        return false;
                    }

                    ftp.SendFile(strFile, FTPClient.FTPFileTransferType.Binary);
                    // "C:\ConvertedHTML\Sales.html" gives the support folder name "Sales_files".
                    string strFilesFolderName = Path.GetFileNameWithoutExtension(strFile) + "_files";
                    string strFilesFolder = Path.GetDirectoryName(strFile) + "\\" + strFilesFolderName;
                    if (Directory.Exists(strFilesFolder))
                    {
                        ftp.MakeDir(strFilesFolderName);
                        // Only files at the top level of the folder are sent; subfolders are not
                        // uploaded.
                        string[] arrFiles = Directory.GetFiles(strFilesFolder);
                        foreach (string strFileToUpload in arrFiles)
                        {
                            strRemotePath = strRemoteBaseFolder + "/" + strFilesFolderName + "/" + Path.GetFileName(strFileToUpload);
                            ftp.SendFile(strFileToUpload, strRemotePath, FTPClient.FTPFileTransferType.Binary);
                        }
                    }

                    //update progress

                    int percent = (int)((++fileCount / (decimal)convertedFiles.Count) * 100);
                    // Computed in decimal to avoid integer division. For example, 1 of 3 pages
                    // gives 33.33, truncated to 33, and the last page gives 100. An empty list
                    // reports no progress at all.
                    htmlWorker.ReportProgress(percent);
                }

                // Sent after all pages, then the local copy is deleted, so each run needs a fresh
                // index.php from UpdateIndexFile.
                ftp.SendFile(Application.StartupPath + "\\index.php", FTPClient.FTPFileTransferType.Binary);
                //cleaning the local index file
                File.Delete(Application.StartupPath + "\\index.php");
                // contentslider.css and contentslider.js are taken from the startup folder on
                // every run.
                ftp.SendFile(Application.StartupPath + "\\contentslider.css", FTPClient.FTPFileTransferType.Binary);
                ftp.SendFile(Application.StartupPath + "\\contentslider.js", FTPClient.FTPFileTransferType.Binary);
                ftp.Close();

                LogInfo("Upload Complete", EventLogEntryType.Information);

                return true;
            }
            catch (Exception ex)
            {
                // The connection is closed here as well, so a failed run leaves no open session.
                LogError(ex);
                ftp.Close();
                return false;
            }
        }

        #region REST METHODS
        private void ReadSettings()
        {
            // Called again before every run, so settings saved in the meantime take effect on the
            // next one.
            strSheetsToConvert = Settings.Default.SheetsToConvert.Split(';');
            strSourcePath = Settings.Default.SourceExcelFile;
            strOutputDir = Settings.Default.OutputDir;
            strSourceFilePassword = Settings.Default.SourceFilePassword;
            lastUpdate = Settings.Default.LastUpdate;
        }

        private void LogError(Exception ex)
        {
            // The balloon shows only the message, while the log gets the message and the stack
            // trace.
            string strEx = ex.Message + "\n" + ex.StackTrace;
            icoNotify.ShowBalloonTip(3000, "Error:", ex.Message, ToolTipIcon.Error);
            LogInfo(strEx, EventLogEntryType.Error);
        }

        /// <summary>
        /// Must be called on the UI thread, so that progress and completion events come back to it.
        /// The settings are read again first, so that those saved in frmMain take effect.
        /// </summary>
        private void RunConversion()
        {
            ReadSettings();
            refreshFilesToolStripMenuItem.Enabled = false;
            cancelProcessingToolStripMenuItem.Visible = true;
            icoNotify.ShowBalloonTip(5000, "Processing", "Converting Selected Excel Sheets to HTML Files", ToolTipIcon.Info);
            icoNotify.Text = "Converting Selected Excel Sheets to HTML Files";
            // The worker raises its completion and progress events back on the thread that called
            // this method.
            htmlWorker.RunWorkerAsync(mnuContext);
        }

        private void LogInfo(string strLogMessage, EventLogEntryType entryType)
        {
            
            try
            {
                // Writes under the startup folder, one file per day, named by day, month and year.
                string logDir = Application.StartupPath + "\\log\\";
                string logEntry = string.Empty;
                if (!Directory.Exists(logDir))
                {
                    Directory.CreateDirectory(logDir);
                }

                // Only Error entries get the "ERROR" prefix; Information, SuccessAudit and the
                // other types are written as "INFO". The line holds only the time, because the
                // date is in the file name.
                if (entryType == EventLogEntryType.Error)
                {
                    logEntry = "ERROR: " + strLogMessage + " - " + DateTime.Now.ToShortTimeString() + "\r\n";
                }
                else
                {
                    logEntry = "INFO: " + strLogMessage + " - " + DateTime.Now.ToShortTimeString() + "\r\n";
                }

                // Every failure in logging is swallowed, so a logging call never throws into its
                // caller.
                File.AppendAllText(logDir + DateTime.Now.ToString("dd-MM-yyyy") + ".txt", logEntry);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Registers "ExcelConverter" as a source under the "Excel Converter" event log in HKLM. If
        /// the key has no EventMessageFile, it points that value at the running framework's
        /// EventLogMessages.dll, in the form InstallRoot +
        /// "vMajor.Minor.Build\EventLogMessages.dll", provided that file exists.
        /// </summary>
        private void CreateLogIfNotExist()
        {
            
            string _source = "Excel Converter", _log = "ExcelConverter";
            
           EventLog event_log = new EventLog();
           event_log.Log = _source;
           
           if (_log == null || _log.Trim().Length == 0)
           {
               _log = _source;
           }
           
           event_log.Source = _log;
           string eventLogKeyPath = @"SYSTEM\CurrentControlSet\Services\EventLog\" + _source;
           // Opened read-only; the key is reopened with write access before SetValue.
           RegistryKey rkey = Registry.LocalMachine.OpenSubKey(eventLogKeyPath + "\\" + _log);
           if (rkey == null){
               rkey = Registry.LocalMachine.CreateSubKey(eventLogKeyPath + "\\" + _log);
           }
           Object registryValue = rkey.GetValue("EventMessageFile");
           if (registryValue == null) {
               RegistryKey frameworkKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\.NetFramework\");
               if (frameworkKey != null) { 
                   Object installRoot = frameworkKey.GetValue("InstallRoot", null);
                   if (installRoot != null) {
                       string eventMessageFile = installRoot.ToString() + "v"
                           + Environment.Version.Major + "." + Environment.Version.Minor + "."
                           + Environment.Version.Build + "\\EventLogMessages.dll";
                       if (File.Exists(eventMessageFile))
                       {
                           // Reopened with writable set to true, since SetValue on the read-only
                           // handle from OpenSubKey would throw.
                           rkey = Registry.LocalMachine.OpenSubKey(eventLogKeyPath + "\\" + _log, true);
                           rkey.SetValue("EventMessageFile", eventMessageFile
                               , RegistryValueKind.String);
                       }
                   }
               }
               frameworkKey.Close();
           }
           rkey.Close();
        }
        #endregion
    }
}
