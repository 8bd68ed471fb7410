/*
 * Checks the settings window that the Show menu item opens. The window is reached through the
 * program's private mainForm field. One test checks that a second Show click reuses the open
 * window and that exiting the program disposes it. The other checks that a value saved there is
 * used by the next refresh.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ExcelConverter.Tests
{
    public class SettingsWindowTests
    {
        [Fact]
        public void ShowOpensOneWindowAndExitClosesIt()
        {
            using (ProgramRun run = new ProgramRun())
            {
                // Waits out the run the program starts by itself, whatever its result, so that it
                // can't overlap the clicks below.
                run.NextResult();
                run.Click("showToolStripMenuItem");
                Form settings = run.OnUi(() => run.Field<Form>("mainForm"));
                Assert.IsType<frmMain>(settings);
                Assert.True(run.OnUi(() => settings.Visible));

                run.Click("showToolStripMenuItem");
                // A second Show click brings back the same window instead of making another.
                Assert.Same(settings, run.OnUi(() => run.Field<Form>("mainForm")));

                run.ExitThread();
                Assert.True(settings.IsDisposed);
            }
        }

        [Fact]
        public void SavedSettingsTakeEffectOnRefreshFiles()
        {
            using (ProgramRun run = new ProgramRun(sheets: "Sales"))
            {
                Assert.Equal("ok", run.NextResult());
                Assert.False(File.Exists(Path.Combine(run.Uploaded, "Stock.html")));

                run.Click("showToolStripMenuItem");
                run.OnUi(() =>
                {
                    Form settings = run.Field<Form>("mainForm");
                    // The box is found by the name AddSetting gives it, "txt" plus the setting's
                    // name.
                    settings.Controls["txtSheetsToConvert"].Text = "Stock";
                    ((Button)settings.Controls["btnSave"]).PerformClick();
                    return 0;
                });
                // Saving closes the window, and the program then clears mainForm.
                Assert.Null(run.OnUi(() => run.Field<Form>("mainForm")));

                // The saved sheet list is used only from the next run on, so Refresh has to start
                // one.
                run.Click("refreshFilesToolStripMenuItem");
                Assert.Equal("ok", run.NextResult());
                Assert.Contains("Crates", File.ReadAllText(Path.Combine(run.Uploaded, "Stock.html")));
            }
        }
    }
}
