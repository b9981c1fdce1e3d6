/*
 * Supplies the rendered image size and a notification whenever that size changes.
 */
using System;
using System.Windows;

namespace Common.Core.Managers
{
    public interface IRenderManager
    {
        Size ImageSize { get; }

        event Action<Size> ImageSizeChanged;
    }
}
