// Stand-in for Microsoft.Office.Interop.Excel.Application: Excel can't run here.
namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();

        /// <summary>
        /// Setting this changes nothing in this stub, unlike Excel, where false suppresses prompts.
        /// </summary>
        public bool DisplayAlerts { get; set; } = true;

        // Quitting closes the workbooks still open, without saving them.
        public void Quit()
        {
            foreach (var workbook in Workbooks.Opened)
            {
                workbook.Close(false);
            }
            Workbooks.Opened.Clear();
        }
    }
}
