/*
 * Pair of hooks called as a component gains and then loses its document.
 */
namespace Common.Core.Interfaces
{
    public interface INavigateAware
    {
        void OnNavigateTo(IImageDocument document);

        void OnNavigateFrom();
    }
}
