// Stand-in for Microsoft.Office.Interop.Excel.Worksheet: cells read and set through EPPlus.
using OfficeOpenXml;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        public Worksheet(ExcelWorksheet sheet)
        {
            Cells = new Range(sheet);
        }

        public Range Cells { get; }
    }
}
