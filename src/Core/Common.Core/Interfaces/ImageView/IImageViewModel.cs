/*
 * View-model side of the image view: the zoom region, mask visibility, and loading or clearing a
 * tool's control settings.
 */
using System.Windows;

namespace Common.Core.Interfaces.ImageView
{
    public interface IImageViewModel
    {
        Rect? PartImageZoom { get; set; }

        bool IsMaskVisible { get; set; }

        void LoadControlSettings(IControlSettings controlSettings);

        void ResetControlSettings();
    }
}
