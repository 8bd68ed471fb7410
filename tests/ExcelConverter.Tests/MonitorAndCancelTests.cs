/*
 * Checks runs that the program starts or stops after its first run. A rewritten workbook must
 * start a new run without any click. A Cancel click must end a run either while it waits for the
 * workbook or while it waits on the FTP server, and leave nothing on the server. Each test first
 * removes what the first run uploaded, so later checks see only the new run's files.
 */
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace ExcelConverter.Tests
{
    public class MonitorAndCancelTests
    {
        [Fact]
        public void ChangedWorkbookIsConvertedAndUploadedAgain()
        {
            using (ProgramRun run = new ProgramRun())
            {
                Assert.Equal("ok", run.NextResult());
                Assert.Contains("<td>12</td>", File.ReadAllText(Path.Combine(run.Uploaded, "Sales.html")));

                // Only the workbook's bytes change here; no menu item is clicked, so the new
                // result comes from the program noticing the change.
                File.WriteAllBytes(run.Source, File.ReadAllBytes(ProgramRun.Data("changed.xlsx")));
                Assert.Equal("ok", run.NextResult());
                Assert.Contains("<td>99</td>", File.ReadAllText(Path.Combine(run.Uploaded, "Sales.html")));
            }
        }

        [Fact]
        public void CancelledRunUploadsNothing()
        {
            using (ProgramRun run = new ProgramRun())
            {
                Assert.Equal("ok", run.NextResult());
                Directory.Delete(run.Uploaded, true);

                // A pipe in place of the workbook: the monitor starts a run, and its conversion
                // waits for the workbook until Cancel has been clicked.
                File.Delete(run.Source);
                Process.Start("mkfifo", run.Source).WaitForExit();
                // The Cancel item becomes available only once the run is under way, so this waits
                // for that before clicking.
                run.WaitUntil(() => run.Field<ToolStripMenuItem>("cancelProcessingToolStripMenuItem").Available);
                run.Click("cancelProcessingToolStripMenuItem");
                // The writer waits for a reader, so it gets a thread of its own.
                Task.Run(() => File.WriteAllBytes(run.Source, File.ReadAllBytes(ProgramRun.Data("book.xlsx"))));

                Assert.Equal("cancelled", run.NextResult());
                Assert.False(Directory.Exists(run.Uploaded));
                // After a cancel, Cancel is hidden again and Refresh is enabled for the next run.
                Assert.False(run.OnUi(() => run.Field<ToolStripMenuItem>("cancelProcessingToolStripMenuItem").Available));
                Assert.True(run.OnUi(() => run.Field<ToolStripMenuItem>("refreshFilesToolStripMenuItem").Enabled));
            }
        }

        [Fact]
        public void RunCancelledDuringTheUploadStopsBeforeTheNextFile()
        {
            using (ProgramRun run = new ProgramRun())
            {
                Assert.Equal("ok", run.NextResult());
                Directory.Delete(run.Uploaded, true);

                // While the FTP server is stopped, the upload waits for it.
                run.SignalFtpServer("STOP");
                run.Click("refreshFilesToolStripMenuItem");
                // Three pieces mean the text appears twice: once from the first run and once from
                // this refresh. The constructor deleted the log folder, so no earlier test adds to
                // the count.
                run.WaitUntil(() => run.Log.Split(new[] { "Starting Upload Process" }, 0).Length == 3);
                run.Click("cancelProcessingToolStripMenuItem");
                // The server resumes only after Cancel, so the run sees the cancel while the
                // upload is still held up.
                run.SignalFtpServer("CONT");

                Assert.Equal("cancelled", run.NextResult());
                // The search is recursive, so it also counts files inside any folders the run made
                // on the server.
                Assert.Empty(Directory.GetFiles(Path.Combine(run.Dir, "ftp"), "*", SearchOption.AllDirectories));
            }
        }
    }
}
