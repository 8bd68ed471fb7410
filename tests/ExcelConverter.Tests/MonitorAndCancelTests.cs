using System.IO;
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

                File.WriteAllBytes(run.Source, File.ReadAllBytes(Path.Combine(Application.StartupPath, "data", "changed.xlsx")));
                Assert.Equal("ok", run.NextResult());
                Assert.Contains("<td>99</td>", File.ReadAllText(Path.Combine(run.Uploaded, "Sales.html")));
            }
        }

        [Fact]
        public void CancelledRunUploadsNothing()
        {
            bool cancelShownWhileRunning = false;
            using (ProgramRun run = new ProgramRun(atStart: started =>
            {
                ToolStripMenuItem cancel = started.Field<ToolStripMenuItem>("cancelProcessingToolStripMenuItem");
                cancelShownWhileRunning = cancel.Available;
                cancel.PerformClick();
            }))
            {
                Assert.True(cancelShownWhileRunning);
                Assert.Equal("cancelled", run.NextResult());
                Assert.False(Directory.Exists(run.Uploaded));
                Assert.False(run.OnUi(() => run.Field<ToolStripMenuItem>("cancelProcessingToolStripMenuItem").Available));
                Assert.True(run.OnUi(() => run.Field<ToolStripMenuItem>("refreshFilesToolStripMenuItem").Enabled));
            }
        }
    }
}
