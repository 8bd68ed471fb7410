// Stand-in for Excel's automation assembly: Excel is a host program that can't run here.
// It holds only the types and members that ExcelConverter calls, and does the real work on
// the file: Workbooks.Open reads the workbook with ExcelDataReader, and a published sheet
// becomes a static HTML table of its cell values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat { xlHtml = 44 }

    public enum XlSourceType { xlSourceSheet = 1 }

    public enum XlHtmlType { xlHtmlStatic = 0 }

    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks(this);
            DefaultWebOptions = new DefaultWebOptions();
        }

        /// <summary>
        /// Only stores the value in this stub; no window ever appears, unlike Excel, which shows or
        /// hides its window.
        /// </summary>
        public bool Visible { get; set; }
        public XlFileFormat DefaultSaveFormat { get; set; }
        public DefaultWebOptions DefaultWebOptions { get; private set; }
        public Workbooks Workbooks { get; private set; }
        public Workbook ActiveWorkbook { get; internal set; }

        /// <summary>
        /// Here Quit only forgets the active workbook, while Excel's Quit ends the Excel
        /// application.
        /// </summary>
        public void Quit()
        {
            ActiveWorkbook = null;
        }
    }

    /// <summary>Only OrganizeInFolder changes what Publish writes.</summary>
    public class DefaultWebOptions
    {
        public bool OrganizeInFolder { get; set; }
        public bool RelyOnCSS { get; set; }
        public bool SaveHiddenData { get; set; }
        public bool AllowPNG { get; set; }
        public bool CheckIfOfficeIsHTMLEditor { get; set; }
        public bool RelyOnVML { get; set; }
    }

    public class Workbooks
    {
        private readonly Application application;

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        /// <summary>Reads every sheet's cells (xlsx, xls); a wrong password or an unreadable file throws.</summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null)
        {
            // UpdateLinks and Format are ignored in this stub, whereas Excel uses them when it
            // opens a workbook.
            Sheets sheets = new Sheets();
            using (FileStream stream = File.Open(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream, new ExcelReaderConfiguration { Password = Password as string }))
            {
                do
                {
                    Worksheet sheet = new Worksheet { Name = reader.Name };
                    while (reader.Read())
                    {
                        string[] row = new string[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                        {
                            row[i] = Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture);
                        }
                        sheet.Rows.Add(row);
                    }
                    sheets.Items.Add(sheet);
                } while (reader.NextResult());
            }
            application.ActiveWorkbook = new Workbook(application, sheets);
            return application.ActiveWorkbook;
        }
    }

    public class Workbook
    {
        internal readonly Application Application;

        internal Workbook(Application application, Sheets worksheets)
        {
            Application = application;
            Worksheets = worksheets;
            PublishObjects = new PublishObjects(this);
        }

        public Sheets Worksheets { get; private set; }
        public PublishObjects PublishObjects { get; private set; }

        public void Close(object SaveChanges = null)
        {
            if (Application.ActiveWorkbook == this)
            {
                Application.ActiveWorkbook = null;
            }
        }
    }

    /// <summary>The worksheets in workbook order, 1-based.</summary>
    public class Sheets
    {
        internal readonly List<Worksheet> Items = new List<Worksheet>();

        public int Count
        {
            get { return Items.Count; }
        }

        public object this[object Index]
        {
            // The index must be an int here, so a sheet name throws InvalidCastException; Excel's
            // Sheets also accepts a name.
            get { return Items[(int)Index - 1]; }
        }
    }

    public class Worksheet
    {
        internal readonly List<string[]> Rows = new List<string[]>();

        public string Name { get; internal set; }
    }

    public class PublishObjects
    {
        private readonly Workbook workbook;

        internal PublishObjects(Workbook workbook)
        {
            this.workbook = workbook;
        }

        public PublishObject Add(XlSourceType SourceType, string Filename, object Sheet, object Source, XlHtmlType HtmlType, object DivID, object Title)
        {
            // SourceType, Source, HtmlType and Title are ignored in this stub: the page always
            // covers the whole sheet and is titled with the sheet name, where Excel publishes the
            // Source range under the given Title.
            return new PublishObject(workbook, Filename, (string)Sheet, (string)DivID);
        }
    }

    public class PublishObject
    {
        private readonly Workbook workbook;
        private readonly string filename;
        private readonly string sheetName;
        private readonly string divId;

        internal PublishObject(Workbook workbook, string filename, string sheetName, string divId)
        {
            this.workbook = workbook;
            this.filename = filename;
            this.sheetName = sheetName;
            this.divId = divId;
        }

        /// <summary>Writes the sheet as a static page; with OrganizeInFolder its stylesheet goes into "&lt;page&gt;_files".</summary>
        public void Publish(object Create = null)
        {
            Worksheet sheet = workbook.Worksheets.Items.Find(s => s.Name == sheetName);
            if (sheet == null)
            {
                throw new ArgumentException("No sheet named " + sheetName);
            }

            StringBuilder html = new StringBuilder();
            html.Append("<html>\n<head>\n<meta http-equiv=Content-Type content=\"text/html; charset=utf-8\">\n");
            html.Append("<title>" + WebUtility.HtmlEncode(sheetName) + "</title>\n");
            if (workbook.Application.DefaultWebOptions.OrganizeInFolder)
            {
                string folder = Path.GetFileNameWithoutExtension(filename) + "_files";
                string folderPath = Path.Combine(Path.GetDirectoryName(filename), folder);
                Directory.CreateDirectory(folderPath);
                File.WriteAllText(Path.Combine(folderPath, "stylesheet.css"),
                    "table { border-collapse: collapse; }\ntd { border: 1px solid #ccc; padding: 2px 6px; }\n");
                html.Append("<link rel=Stylesheet href=\"" + folder + "/stylesheet.css\">\n");
            }
            html.Append("</head>\n<body>\n<div id=\"" + divId + "\" align=center>\n");
            html.Append("<!--[if !excel]>&nbsp;&nbsp;<![endif]-->\n<table>\n");
            foreach (string[] row in sheet.Rows)
            {
                html.Append("<tr>");
                foreach (string cell in row)
                {
                    html.Append("<td>" + WebUtility.HtmlEncode(cell) + "</td>");
                }
                html.Append("</tr>\n");
            }
            html.Append("</table>\n</div>\n</body>\n</html>\n");
            File.WriteAllText(filename, html.ToString());
        }
    }
}
