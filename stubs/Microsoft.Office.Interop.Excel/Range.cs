// Stand-in for Microsoft.Office.Interop.Excel.Range: Cells[row, column] reads and sets a cell's value.
using OfficeOpenXml;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        private readonly ExcelWorksheet sheet;

        public Range(ExcelWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public object this[int row, int column]
        {
            get { return sheet.Cells[row, column].Value; }
            set { sheet.Cells[row, column].Value = value; }
        }
    }
}
