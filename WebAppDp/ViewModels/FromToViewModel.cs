/*
 * Date range held as two strings, plus a boolean type flag.
 */
namespace WebAppDp.ViewModels
{
    public class FromToViewModel
    {
        public string From { get; set; }
        public string To { get; set; }
        public bool Type { get; set; }
    }
}
