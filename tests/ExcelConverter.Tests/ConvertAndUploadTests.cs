/*
 * Checks whole runs of the program against a local FTP server. Each test builds a ProgramRun, by
 * default with book.xlsx, the sheets Sales;Stock, no workbook password and the FTP password
 * "password". It then takes the result of the first worker run with NextResult, and checks the
 * files that landed in Uploaded and the lines in the day's log.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ExcelConverter.Tests
{
    public class ConvertAndUploadTests
    {
        [Fact]
        public void StartConvertsTheChosenSheetsAndUploadsThem()
        {
            using (ProgramRun run = new ProgramRun())
            {
                // No click comes before this, so the result belongs to the run the program starts
                // by itself.
                Assert.Equal("ok", run.NextResult());

                string sales = File.ReadAllText(Path.Combine(run.Uploaded, "Sales.html"));
                Assert.Contains("Apples", sales);
                Assert.Contains("7.5", sales);
                // Publish writes an <!--[if !excel]> marker into every page, so this shows the
                // page was changed after publishing and before upload.
                Assert.DoesNotContain("<!--[if !excel]>", sales);
                Assert.Contains("Crates", File.ReadAllText(Path.Combine(run.Uploaded, "Stock.html")));
                // The folder beside the page exists only when OrganizeInFolder is set, and here it
                // was uploaded as well.
                Assert.True(Directory.Exists(Path.Combine(run.Uploaded, "Sales_files")));
                Assert.False(File.Exists(Path.Combine(run.Uploaded, "Notes.html")));

                string index = File.ReadAllText(Path.Combine(run.Uploaded, "index.php"));
                Assert.Contains("<div class='contentdiv'><?php include_once \"Sales.html\"; ?></div>", index);
                Assert.Contains("<div class='contentdiv'><?php include_once \"Stock.html\"; ?></div>", index);
                // Splitting on include_once and subtracting one counts its occurrences: two
                // includes give three pieces, so 3 - 1 = 2. The 0 passed here is
                // StringSplitOptions.None.
                Assert.Equal(2, index.Split(new[] { "include_once" }, 0).Length - 1);
                Assert.True(File.Exists(Path.Combine(run.Uploaded, "contentslider.css")));
                Assert.True(File.Exists(Path.Combine(run.Uploaded, "contentslider.js")));
                Assert.False(File.Exists(Path.Combine(Application.StartupPath, "index.php")));
                Assert.Contains("Upload Complete", run.Log);
            }
        }

        [Fact]
        public void MissingSourceFileIsLoggedAndTheRunFails()
        {
            // A null workbook copies nothing, so Source names a file that doesn't exist.
            using (ProgramRun run = new ProgramRun(workbook: null))
            {
                Assert.Equal("failed", run.NextResult());
                Assert.Contains("ERROR: Source Excel File doesn't exists", run.Log);
                Assert.False(Directory.Exists(run.Uploaded));
            }
        }

        [Fact]
        public void ProtectedWorkbookOpensOnlyWithItsPassword()
        {
            using (ProgramRun run = new ProgramRun(workbook: "secret.xlsx", password: "secret"))
            {
                Assert.Equal("ok", run.NextResult());
                Assert.Contains("Apples", File.ReadAllText(Path.Combine(run.Uploaded, "Sales.html")));
            }
            using (ProgramRun run = new ProgramRun(workbook: "secret.xlsx", password: "wrong"))
            {
                Assert.Equal("failed", run.NextResult());
                // With the wrong password, opening the workbook throws, so no page is written and
                // the run stops before any upload.
                Assert.Contains("ERROR: No Html files has been generated", run.Log);
                Assert.False(Directory.Exists(run.Uploaded));
            }
        }

        [Fact]
        public void RefusedFtpLoginUploadsNothing()
        {
            using (ProgramRun run = new ProgramRun(ftpPassword: "wrong"))
            {
                Assert.Equal("failed", run.NextResult());
                // The server's root stays empty, not just the site folder.
                Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(run.Dir, "ftp")));
                Assert.DoesNotContain("Upload Complete", run.Log);
            }
        }
    }
}
