// Stand-in for Microsoft.Office.Interop.Excel.Workbook: an EPPlus package saved back to its file.
using OfficeOpenXml;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        private readonly ExcelPackage package;

        public Workbook(ExcelPackage package)
        {
            this.package = package;
            Sheets = new Sheets(package.Workbook.Worksheets);
        }

        public Sheets Sheets { get; }

        public void Save()
        {
            package.Save();
        }

        /// <summary>
        /// saveChanges is ignored, unlike Excel, which saves when true.
        /// </summary>
        public void Close(object saveChanges)
        {
            package.Dispose();
        }
    }
}
