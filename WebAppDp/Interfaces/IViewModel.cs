/*
 * Memberless marker interface that many view models implement.
 */
namespace WebAppDp.Interfaces
{
    public interface IViewModel
    {
    }
}
