// Stand-in for Microsoft.Office.Interop.Excel.Application: Excel can't run here.
namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();
    }
}
