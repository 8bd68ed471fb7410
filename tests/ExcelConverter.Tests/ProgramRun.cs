using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ExcelConverter.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExcelConverter.Tests
{
    /// <summary>
    /// Runs frmExcelConverter on a UI thread of its own, as Program.Main does, with its settings
    /// pointing at a fresh folder and at a pyftpdlib server on port 21 that serves ftp/ in it.
    /// </summary>
    public sealed class ProgramRun : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "ExcelConverterTest-" + Guid.NewGuid().ToString("N"));
        public frmExcelConverter App;
        private readonly BlockingCollection<string> results = new BlockingCollection<string>();
        private readonly Process ftpServer;
        private readonly ManualResetEventSlim ended = new ManualResetEventSlim();
        private SynchronizationContext ui;

        /// <summary>
        /// Mono's WinForms posts every completion to the thread that first made a control, so one
        /// UI thread serves all the runs, one after the other.
        /// </summary>
        private static readonly BlockingCollection<Action> uiWork = new BlockingCollection<Action>();

        static ProgramRun()
        {
            Thread uiThread = new Thread(() =>
            {
                foreach (Action work in uiWork.GetConsumingEnumerable())
                {
                    work();
                }
            });
            uiThread.IsBackground = true;
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.Start();
        }

        public ProgramRun(string workbook = "book.xlsx", string sheets = "Sales;Stock", string password = "", string ftpPassword = "password")
        {
            Directory.CreateDirectory(Path.Combine(Dir, "ftp"));
            if (workbook != null)
            {
                File.Copy(Data(workbook), Source);
            }
            if (Directory.Exists(Path.Combine(Application.StartupPath, "log")))
            {
                Directory.Delete(Path.Combine(Application.StartupPath, "log"), true);
            }

            Settings.Default.SourceExcelFile = Source;
            Settings.Default.SourceFilePassword = password;
            Settings.Default.SheetsToConvert = sheets;
            Settings.Default.OutputDir = Path.Combine(Dir, "out");
            Settings.Default.FtpHost = "localhost";
            Settings.Default.FtpUsername = "username";
            Settings.Default.FtpPassword = ftpPassword;
            Settings.Default.FtpRemoteFolder = "site";
            Settings.Default.LastUpdate = DateTime.MinValue;

            ftpServer = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -p 21 -w -u username -P password -d " + Path.Combine(Dir, "ftp")) { UseShellExecute = false, RedirectStandardError = true });
            ftpServer.BeginErrorReadLine();
            WaitForFtpServer();

            ManualResetEventSlim started = new ManualResetEventSlim();
            uiWork.Add(() =>
            {
                App = new frmExcelConverter();
                ui = SynchronizationContext.Current;
                Field<BackgroundWorker>("htmlWorker").RunWorkerCompleted += (s, e) => results.Add(e.Cancelled ? "cancelled" : (string)e.Result);
                started.Set();
                Application.Run(App);
                // Mono's NotifyIcon does not join the container that the program disposes, and its
                // finalizer fails once the X connection is gone: dispose it here.
                App.Dispose();
                Field<NotifyIcon>("icoNotify").Dispose();
                ended.Set();
            });
            Assert.True(started.Wait(TimeSpan.FromSeconds(30)), "the program did not start");
        }

        /// <summary>A test workbook in data/ beside the test program.</summary>
        public static string Data(string workbook)
        {
            return Path.Combine(Application.StartupPath, "data", workbook);
        }

        public string Source
        {
            get { return Path.Combine(Dir, "source.xlsx"); }
        }

        /// <summary>The folder that FtpRemoteFolder names on the server.</summary>
        public string Uploaded
        {
            get { return Path.Combine(Dir, "ftp", "site"); }
        }

        public string Log
        {
            get
            {
                string log = Path.Combine(Application.StartupPath, "log", DateTime.Now.ToString("dd-MM-yyyy") + ".txt");
                return File.Exists(log) ? File.ReadAllText(log) : string.Empty;
            }
        }

        /// <summary>"ok", "failed", "cancelled", or null, as the next run of the worker ends.</summary>
        public string NextResult()
        {
            string result;
            Assert.True(results.TryTake(out result, TimeSpan.FromSeconds(60)), "the run did not end");
            return result;
        }

        public T Field<T>(string name)
        {
            return (T)typeof(frmExcelConverter).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(App);
        }

        public T OnUi<T>(Func<T> func)
        {
            T value = default(T);
            ui.Send(_ => value = func(), null);
            return value;
        }

        /// <summary>Waits, up to a minute, until the condition holds on the UI thread.</summary>
        public void WaitUntil(Func<bool> condition)
        {
            Stopwatch waited = Stopwatch.StartNew();
            while (!OnUi(condition))
            {
                Assert.True(waited.Elapsed < TimeSpan.FromMinutes(1), "waited in vain");
                Thread.Sleep(50);
            }
        }

        public void Click(string menuItem)
        {
            OnUi(() => { Field<ToolStripMenuItem>(menuItem).PerformClick(); return 0; });
        }

        /// <summary>Ends the program as Exit does once its question is answered Yes.</summary>
        public void ExitThread()
        {
            OnUi(() => { App.ExitThread(); return 0; });
            ended.Wait(10000);
        }

        /// <summary>Sends the FTP server a signal: STOP holds every transfer until CONT.</summary>
        public void SignalFtpServer(string signal)
        {
            Process.Start("kill", "-" + signal + " " + ftpServer.Id).WaitForExit();
        }

        private static void WaitForFtpServer()
        {
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("localhost", 21))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            if (!ended.IsSet)
            {
                ExitThread();
            }
            ftpServer.Kill();
            ftpServer.WaitForExit();
            Directory.Delete(Dir, true);
        }
    }
}
