// Stand-in for Microsoft.Office.Interop.Excel.Workbooks: opens an .xlsx file with EPPlus.
using System.IO;
using OfficeOpenXml;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks
    {
        public Workbook Open(string filename)
        {
            return new Workbook(new ExcelPackage(new FileInfo(filename)));
        }
    }
}
