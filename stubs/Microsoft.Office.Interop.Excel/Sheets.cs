// Stand-in for Microsoft.Office.Interop.Excel.Sheets: the workbook's sheets, counted from 1 as in Excel.
using OfficeOpenXml;

namespace Microsoft.Office.Interop.Excel
{
    public class Sheets
    {
        private readonly ExcelWorksheets worksheets;

        public Sheets(ExcelWorksheets worksheets)
        {
            this.worksheets = worksheets;
        }

        /// <summary>
        /// Only a number selects a sheet here; Excel also takes a sheet name.
        /// </summary>
        public object this[int index]
        {
            get { return new Worksheet(worksheets[index]); }
        }
    }
}
