using System;
using System.Runtime.InteropServices;

using Microsoft.Office.Interop.Excel;

namespace ExcelConverter
{
    /// <summary>
    /// Excel automation for one workbook at a time: start Excel, open the workbook read-only,
    /// list its worksheets, close it and let Excel go.
    /// </summary>
    public class VkExcel : IDisposable
    {
        private Workbook excelWorkbook;

        public Application ExcelApp { get; private set; }
        public Sheets ExcelSheets { get; private set; }

        /// <param name="visible">false runs Excel in the background.</param>
        public VkExcel(bool visible)
        {
            ExcelApp = new Application();
            ExcelApp.Visible = visible;
        }

        public void OpenFile(string path, string password)
        {
            excelWorkbook = ExcelApp.Workbooks.Open(path, ReadOnly: true, Password: password);
        }

        public void GetExcelSheets()
        {
            ExcelSheets = excelWorkbook.Worksheets;
        }

        /// <summary>Closes the open workbook without saving; does nothing when none is open.</summary>
        public void CloseFile()
        {
            if (excelWorkbook == null)
            {
                return;
            }

            excelWorkbook.Close(false);
            excelWorkbook = null;
            ExcelSheets = null;
        }

        public void stopExcel()
        {
            if (ExcelApp != null && Marshal.IsComObject(ExcelApp))
            {
                Marshal.ReleaseComObject(ExcelApp);
            }
            ExcelApp = null;
        }

        public void Dispose()
        {
            CloseFile();
            stopExcel();
        }
    }
}
