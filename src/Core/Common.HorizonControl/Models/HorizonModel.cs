/*
 * Bridges the horizon-line control and the sky replacement filter. It turns the control's center
 * point, blend distance and rotation angle into four filter effect values, and turns effect
 * updates back into control values raised through its events. When the sky replacement filter
 * changes, it caches the filter, the four effects matched by parameter name and the suggested
 * detected-horizon value, then resets the control. OnSkyReplacementFilterChanged must run before
 * Update, PreviewUpdate or any effect update, because those use the cached filter and effects
 * without checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Common.Core.Extensions;
using Common.Core.Interfaces;
using Common.Core.Interfaces.Filters;
using Common.Core.Managers;
using Common.Core.Models.Brush;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Events.TopToolbarEnabledEvents;
using Common.Infrastructure.Logics;
using Common.Filters.Events;
using Common.Core.DataModels.Parameters;
using Common.Filters.Interfaces;
using Common.Filters.Models;
using System.Collections.Concurrent;
using Common.Core.Interfaces.ImageView;
using MiplWrapper;
using Prism.Events;
using Common.Core.Events.DocumentEvents;
using Common.Infrastructure.Control;
using Common.Infrastructure.Models.FlipRotate;

namespace Common.HorizonControl.Models
{
    public class HorizonModel : BaseBrushModel
    {
        /// <summary>
        /// Names are matched exactly against effect ParamName and suggested-parameter GetName; a
        /// mismatch leaves the effect null or the default at 0.
        /// </summary>
        private const string SkyHorizonRotationName = "Horizon Rotation";
        private const string SkyHorizonSmoothName = "HorizonSmooth";
        private const string SkyHorizonPositionName = "Horizon";
        private const string DetectedHorizonName = "DetectedHorizon";

        private readonly IEventAggregator _eventAggregator;
        private SubscriptionToken _effectUpdatedSubscriptionToken;
        private IFilterModel _filterModel;
        /// <summary>
        /// Effect DTOs cached on each filter change. They are the dictionary keys in
        /// GetEffectParameters and the name sources in OnEffectUpdated.
        /// </summary>
        private IEffectDTO _detectedHorizon;
        private IEffectDTO _verticalOffset;
        private IEffectDTO _horizonSmooth;
        private IEffectDTO _horizonRotation;
        /// <summary>
        /// Suggested horizon position, used as a fraction of the 0–1 vertical control range; 0 when
        /// no suggestion carries that name.
        /// </summary>
        private double _detectedHorizonDefault;
        /// <summary>
        /// Set only in the constructor and never changed here, so GetTransform always returns the
        /// transform for a default FlipRotateInfo.
        /// </summary>
        private FlipRotateInfo _flipRotateInfo;

        public event Action<Point> SetCenterPointFromCore;
        public event Action<double> SetSmoothFromCore;
        public event Action<double> SetRotationFromCore;
        public event Action<TransformGroup> SetTransform;

        public HorizonModel(IRenderManager renderManager) : base(renderManager)
        {
            _flipRotateInfo = new FlipRotateInfo();
            _eventAggregator = EventContainer.EventInstance.EventAggregator;
            // Subscribed once in the constructor and not removed in this class, so filter changes
            // arrive even while the view is not navigated to.
            _eventAggregator.GetEvent<FiltersEvents.SkyReplacementFilterChanged>().Subscribe(OnSkyReplacementFilterChanged, ThreadOption.UIThread);
        }

        public override void OnNavigateTo(IImageDocument document)
        {
            base.OnNavigateTo(document);

            // Horizon editing turns zoom and compare off and quick compare on, which matches the
            // control settings HorizonViewModel installs.
            _eventAggregator.GetEvent<ZoomEnabled>().Publish(false);
            _eventAggregator.GetEvent<CompareEnabled>().Publish(false);
            _eventAggregator.GetEvent<QuickCompareEnabled>().Publish(true);

            // EffectUpdated is subscribed only when a document is present; OnNavigateFrom
            // unsubscribes with the stored token.
            if (Document != null)
            {
                _effectUpdatedSubscriptionToken = _eventAggregator.GetEvent<EffectUpdated>().Subscribe(OnEffectUpdated, ThreadOption.UIThread);
            }
        }

        public override void OnNavigateFrom()
        {
            _eventAggregator.GetEvent<EffectUpdated>().Unsubscribe(_effectUpdatedSubscriptionToken);

            base.OnNavigateFrom();
        }

        /// <summary>
        /// Raises the transform first so the view can resize the control before center, smooth and
        /// rotation are applied. The center X is fixed at 0.5, and only Y carries the offset.
        /// </summary>
        private void InitBrush(TransformGroup transform, double angle, double verticalOffset, double smoothValue)
        {
            SetTransform?.Invoke(transform);
            var point = new Point(0.5, verticalOffset);
            SetCenterPointFromCore?.Invoke(point);
            SetSmoothFromCore?.Invoke(smoothValue);
            SetRotationFromCore?.Invoke(angle);
        }

        private TransformGroup GetTransform()
        {
            return FlipRotateHelper.GetTransform(_flipRotateInfo);
        }

        /// <summary>
        /// Update and PreviewUpdate build the same parameters and both pass true to
        /// SetEffectParameters. _filterModel must already be set by OnSkyReplacementFilterChanged.
        /// </summary>
        public void Update(Point centerPoint, double blendDistance, double angleRadians)
        {
            var effectParameters = GetEffectParameters(centerPoint, blendDistance, angleRadians);
            _filterModel.SetEffectParameters(effectParameters, true);
        }

        public void PreviewUpdate(Point centerPoint, double blendDistance, double angleRadians)
        {
            var effectParameters = GetEffectParameters(centerPoint, blendDistance, angleRadians);
            _filterModel.SetEffectParameters(effectParameters, true);
        }

        private Dictionary<IEffectDTO, double> GetEffectParameters(Point centerPoint, double blendDistance, double angleRadians)
        {
            double scaledDefaultHorizon;
            // A default of exactly 0 or 1 uses the plain difference, because one divisor (default
            // or 1 - default) would be zero. Otherwise the distance is scaled by the room above or
            // below the default, so Y in 0–1 maps to -1..1. With default 0.4, Y 0.2 gives 0.2/0.4
            // = 0.5, and Y 0.7 gives -0.3/0.6 = -0.5.
            if (_detectedHorizonDefault == 0d || _detectedHorizonDefault == 1d)
            {
                scaledDefaultHorizon = _detectedHorizonDefault - centerPoint.Y;
            }
            else
            {
                scaledDefaultHorizon = _detectedHorizonDefault > centerPoint.Y ?
                    (_detectedHorizonDefault - centerPoint.Y) / _detectedHorizonDefault :
                    (_detectedHorizonDefault - centerPoint.Y) / (1 - _detectedHorizonDefault);
            }

            // A null cached DTO makes this initializer throw ArgumentNullException. The detected
            // horizon passes through unchanged, the offset is multiplied by 100 (0.5 becomes 50)
            // and the blend distance by 1600. Rotation is scaled so π/4 radians becomes 100 (π/8
            // becomes 50).
            var result = new Dictionary<IEffectDTO, double>()
            {
                { _detectedHorizon, _detectedHorizonDefault },
                { _verticalOffset, scaledDefaultHorizon * 100},
                { _horizonSmooth, blendDistance * 1600 },
                { _horizonRotation, angleRadians * 100 / (Math.PI * 0.25) },
            };

            return result;
        }

        private void OnSkyReplacementFilterChanged(FilterChangedParameters param)
        {
            // Each effect is resolved by parameter name with its own GetDTO call. FirstOrDefault
            // keeps the first match and yields null when none matches.
            _filterModel = param.Filter;
            _detectedHorizonDefault = GetDefaultValue(param.SuggestedParameters, DetectedHorizonName);
            _detectedHorizon = _filterModel.GetDTO().Effects.FirstOrDefault(effect => effect.ParamName == DetectedHorizonName);
            _horizonRotation = _filterModel.GetDTO().Effects.FirstOrDefault(effect => effect.ParamName == SkyHorizonRotationName);
            _horizonSmooth = _filterModel.GetDTO().Effects.FirstOrDefault(effect => effect.ParamName == SkyHorizonSmoothName);
            _verticalOffset = _filterModel.GetDTO().Effects.FirstOrDefault(effect => effect.ParamName == SkyHorizonPositionName);

            // Resets the control to zero angle, smooth and offset. The offset is used directly as
            // center Y, so the point starts at (0.5, 0).
            var transform = GetTransform();
            double angle = 0;
            double verticalOffset = 0;
            double smoothValue = 0;

            InitBrush(transform, angle, verticalOffset, smoothValue);
        }

        private static float GetDefaultValue(List<IMiplParameter> suggestedParameters, string paramName)
        {
            // Returns 0 when the list is null or no parameter has the name; among duplicates the
            // first wins.
            return suggestedParameters?.FirstOrDefault(x => x.GetName() == paramName)?.GetValue() ?? default;
        }

        private void OnEffectUpdated(EffectUpdatedParameters parameters)
        {
            // The cached effects are dereferenced without null checks, so a filter change with all
            // four effects found must come before any effect update.
            if (Document != null)
            {
                var flipRotate = Document?.FlipRotateImageManager;

                // Reverses the offset scaling. With v = value/100, positive v gives default·(1−v),
                // otherwise default − (1−default)·v. With default 0.4, a value of 50 gives 0.2,
                // -50 gives 0.7, and 0 returns the default.
                if (parameters.Effect.ParamName == _verticalOffset.ParamName)
                {
                    var controlCenterPointYValue = parameters.Effect.Value / 100;
                    var controlCenterPointYValueCalculated = controlCenterPointYValue > 0 ?
                        _detectedHorizonDefault * (1 - controlCenterPointYValue) :
                        _detectedHorizonDefault - (1 - _detectedHorizonDefault) * controlCenterPointYValue;
                    var controlCenterPoint = new Point(0.5, controlCenterPointYValueCalculated);

                    // For a flipped or rotated document, the point goes through the helper's
                    // inverse flip/rotate mapping before it is raised.
                    if (flipRotate != null && FlipRotateHelper.CheckForFlipRotate(flipRotate.FlipRotateInfo))
                    {
                        controlCenterPoint = FlipRotateHelper.InvertFlipRotateTransformPoint(controlCenterPoint, flipRotate.FlipRotateInfo);
                        SetCenterPointFromCore?.Invoke(controlCenterPoint);
                    }
                    else
                    {
                        SetCenterPointFromCore?.Invoke(controlCenterPoint);
                    }
                }

                if (parameters.Effect.ParamName == _horizonRotation.ParamName)
                {
                    // Reverses the rotation scaling: a value of 100 gives π/4 radians and 50 gives
                    // π/8. A flipped or rotated document also gets the angle inverted by the
                    // helper.
                    var angleRadians = parameters.Effect.Value * (Math.PI * 0.25) / 100;

                    if (flipRotate != null && FlipRotateHelper.CheckForFlipRotate(flipRotate.FlipRotateInfo))
                    {
                        angleRadians = FlipRotateHelper.InvertFlipRotateTransformAngle(angleRadians, flipRotate.FlipRotateInfo);
                        SetRotationFromCore?.Invoke(angleRadians);
                    }
                    else
                    {
                        SetRotationFromCore?.Invoke(angleRadians);
                    }
                }

                if (parameters.Effect.ParamName == _horizonSmooth.ParamName)
                {
                    // Reverses the ×1600 smooth scaling, so a value of 800 becomes 0.5.
                    SetSmoothFromCore?.Invoke(parameters.Effect.Value / 1600);
                }
            }
        }
    }
}
