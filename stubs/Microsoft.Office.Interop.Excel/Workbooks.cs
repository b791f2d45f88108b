// Stand-in for Microsoft.Office.Interop.Excel.Workbooks: opens an .xlsx file with EPPlus.
using System.Collections.Generic;
using System.IO;
using OfficeOpenXml;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Takes only a file name, unlike Excel's many optional arguments.
    /// </summary>
    public class Workbooks
    {
        internal List<Workbook> Opened { get; } = new List<Workbook>();

        public Workbook Open(string filename)
        {
            var workbook = new Workbook(new ExcelPackage(new FileInfo(filename)));
            Opened.Add(workbook);
            return workbook;
        }
    }
}
