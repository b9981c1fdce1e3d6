/*
 * Image view contract that exposes only its view model.
 */
namespace Common.Core.Interfaces.ImageView
{
    public interface IImageView
    {
        IImageViewModel ViewModel { get; }
    }
}
