/*
 * Base model for brush tools. Between OnNavigateTo and OnNavigateFrom it holds the document and
 * relays the render manager's size changes through its own ImageSizeChanged. Those two calls add
 * and remove the subscription, so they must alternate: two navigate-to calls in a row relay each
 * change twice.
 */
using System;
using System.Windows;
using Common.Core.Interfaces;
using Common.Core.Managers;

namespace Common.Core.Models.Brush
{
    public class BaseBrushModel
    {
        private readonly IRenderManager _renderManager;

        public event Action<Size> ImageSizeChanged;

        public IImageDocument Document { get; private set; }

        public BaseBrushModel(IRenderManager renderManager)
        {
            _renderManager = renderManager;
        }

        public virtual void OnNavigateTo(IImageDocument document)
        {
            Document = document;
            _renderManager.ImageSizeChanged += OnRenderManagerImageSizeChanged;
        }

        public virtual void OnNavigateFrom()
        {
            _renderManager.ImageSizeChanged -= OnRenderManagerImageSizeChanged;
            Document = null;
        }

        /// <summary>
        /// Reads the render manager directly, so it works even before navigation.
        /// </summary>
        public Size GetImageSize()
        {
            return _renderManager.ImageSize;
        }

        private void OnRenderManagerImageSizeChanged(Size size)
        {
            ImageSizeChanged?.Invoke(size);
        }
    }
}
