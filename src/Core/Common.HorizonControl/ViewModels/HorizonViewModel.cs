/*
 * Drives the horizon editing control. It exposes the center point, angle, blend distance,
 * transform and control size for binding, and sends user edits to HorizonModel through
 * GradientChangedCommand. On navigation it subscribes to the model's events so core-side changes
 * flow back into these properties. It then navigates the model and the settings view model and
 * installs control settings on the image view model; leaving reverses the subscriptions and resets
 * those settings.
 */
using Common.Core.DataModels;
using Common.Core.Extensions;
using Common.Core.Interfaces;
using Common.Core.Interfaces.Filters;
using Common.Core.Interfaces.ImageView;
using Common.Core.Models.Zoom.Points;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.Enums;
using Common.Filters.Interfaces;
using Common.HorizonControl.Models;
using Common.MVVM;
using Common.UI.Helpers;
using Prism.Commands;
using System.Windows.Media;
using Common.Core.DataModels.Parameters;
using System.Windows;

namespace Common.HorizonControl.ViewModels
{
    public class HorizonViewModel : ObservableItem, INavigateAware
    {
        private readonly HorizonModel _gradientModel;
        private readonly IDispatcher _dispatcher;
        /// <summary>
        /// Bound control state. These values are set by the model's events and sent back as they
        /// are by GradientChangedCommand.
        /// </summary>
        private Point _centerPoint;
        private double _angleRadians;
        private TransformGroup _matrixTransform;
        private double _blendDistance;
        private bool _isControlInitialized;
        private DelegateCommand<bool?> _gradientChangedCommand;
        private double _imageControlWidth;
        private double _imageControlHeight;
        private IImageView _imageView;
        private readonly IImageViewModel _imageViewModel;
        private readonly HorizonSettingsViewModel _brushSettingsViewModel;

        public Point CenterPoint
        {
            get => _centerPoint;
            set => SetProperty(ref _centerPoint, value);
        }

        public double AngleRadians
        {
            get => _angleRadians;
            set => SetProperty(ref _angleRadians, value);
        }

        public TransformGroup MatrixTransform
        {
            get => _matrixTransform;
            private set => SetProperty(ref _matrixTransform, value);
        }

        public double BlendDistance
        {
            get => _blendDistance;
            set => SetProperty(ref _blendDistance, value);
        }

        public bool IsControlInitialized
        {
            get => _isControlInitialized;
            set => SetProperty(ref _isControlInitialized, value);
        }
        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public DelegateCommand<bool?> GradientChangedCommand =>
            _gradientChangedCommand ?? (_gradientChangedCommand = new DelegateCommand<bool?>(GradientChangedCommandExecute));

        public IImageView ImageView
        {
            get => _imageView;
            set => SetProperty(ref _imageView, value);
        }

        public double ImageControlWidth
        {
            get => _imageControlWidth;
            set => SetProperty(ref _imageControlWidth, value);
        }

        public double ImageControlHeight
        {
            get => _imageControlHeight;
            set => SetProperty(ref _imageControlHeight, value);
        }

        /// <summary>
        /// imageView must not be null (OrThrowIfNull). Its ViewModel is captured once and used for
        /// control settings, mask visibility and the zoom reset.
        /// </summary>
        public HorizonViewModel(
            IImageView imageView,
            HorizonSettingsViewModel brushSettingsViewModel,
            HorizonModel gradientModel,
            IDispatcher dispatcher)
        {
            _brushSettingsViewModel = brushSettingsViewModel;
            _gradientModel = gradientModel;
            _dispatcher = dispatcher;
            ImageView = imageView.OrThrowIfNull(nameof(imageView));
            _imageViewModel = imageView.ViewModel;
        }
               
        public void OnNavigateTo(IImageDocument document)
        {
            // Handlers are attached before the model and settings view model navigate. Then
            // control settings are loaded and the control is sized from the model's current image
            // size.
            _gradientModel.ImageSizeChanged += UpdateControlSize;
            _gradientModel.SetTransform += OnSetTransform;
            _gradientModel.SetCenterPointFromCore += OnSetCenterPointFromCore;
            _gradientModel.SetSmoothFromCore += OnSetSmoothFromCore;
            _gradientModel.SetRotationFromCore += OnSetRotationFromCore;

            _brushSettingsViewModel.MaskVisibilityChanged += OnMaskVisibilityChanged;

            _gradientModel.OnNavigateTo(document);
            _brushSettingsViewModel.OnNavigateTo(document);

            _imageViewModel.LoadControlSettings(CreateControlSettings());
            UpdateControlSize(_gradientModel.GetImageSize());
        }

        public void OnNavigateFrom()
        {
            _gradientModel.OnNavigateFrom();
            _brushSettingsViewModel.OnNavigateFrom();

            // Undoes the LoadControlSettings call from OnNavigateTo before detaching handlers;
            // PartImageZoom is cleared last.
            _imageViewModel.ResetControlSettings();
            _gradientModel.ImageSizeChanged -= OnImageSizeChanged;
            _gradientModel.ImageSizeChanged -= UpdateControlSize;
            _gradientModel.SetTransform -= OnSetTransform;
            _gradientModel.SetCenterPointFromCore -= OnSetCenterPointFromCore;
            _gradientModel.SetSmoothFromCore -= OnSetSmoothFromCore;
            _gradientModel.SetRotationFromCore -= OnSetRotationFromCore;
            _brushSettingsViewModel.MaskVisibilityChanged -= OnMaskVisibilityChanged;

            _imageViewModel.PartImageZoom = null;
        }

        /// <summary>
        /// A null argument does nothing. True sends a preview update and false a final update, both
        /// with the current bound values.
        /// </summary>
        private void GradientChangedCommandExecute(bool? isPreview)
        {
            if (isPreview != null)
            {
                if (isPreview.Value)
                {
                    _gradientModel.PreviewUpdate(_centerPoint, _blendDistance, _angleRadians);
                }
                else
                {
                    _gradientModel.Update(_centerPoint, _blendDistance, _angleRadians);
                }
            }
        }

        private void OnSetSmoothFromCore(double smooth)
        {
            BlendDistance = smooth;
        }

        private void OnSetRotationFromCore(double rotation)
        {
            // Rotation is posted through the dispatcher, unlike the other setters, so it is
            // applied after values set synchronously in the same call chain, such as InitBrush.
            _dispatcher.BeginInvoke(() => { AngleRadians = rotation; });
        }

        private void OnSetCenterPointFromCore(Point point)
        {
            CenterPoint = point;
        }

        /// <summary>
        /// Stores the transform, then resizes the control to the size MatrixHelper computes for the
        /// current width and height under the transform's matrix. Reading .Value requires a
        /// non-null transform.
        /// </summary>
        private void OnSetTransform(TransformGroup transform)
        {
            MatrixTransform = transform;
            var originalSize = new Size(ImageControlWidth, ImageControlHeight);
            var size = MatrixHelper.GetTransformedSize(MatrixTransform.Value, originalSize);
            UpdateControlSize(size);
        }

        private void UpdateControlSize(Size size)
        {
            ImageControlHeight = size.Height;
            ImageControlWidth = size.Width;
        }

        /// <summary>
        /// Passed to the image view as ControlSettings.StartDraw; marks the control as initialized
        /// when drawing starts.
        /// </summary>
        private void OnStartDraw(ImagePoint point)
        {
            IsControlInitialized = true;
        }

        /// <summary>
        /// Uses the graduated-filter control type, quick compare on, compare off and Fit as the
        /// starting zoom, matching the toolbar state the model publishes.
        /// </summary>
        private IControlSettings CreateControlSettings()
        {
            var controlSettings = new ControlSettings(null)
            {
                ControlType = NavigationToViewEnum.GraduatedFilter,
                IsCanQuickCompare = true,
                IsCanCompare = false,
                StartZoomMode = ZoomModeEnum.Fit,
                StartDraw = OnStartDraw
            };

            return controlSettings;
        }

        private void OnMaskVisibilityChanged(bool isMaskVisible)
        {
            _imageViewModel.IsMaskVisible = isMaskVisible;
        }

        private void OnImageSizeChanged(Size size)
        {
            ImageControlHeight = size.Height;
            ImageControlWidth = size.Width;
        }
    }
}
