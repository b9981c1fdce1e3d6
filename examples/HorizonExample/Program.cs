// This program plays the photo editor's part: it hands the horizon tool an image view, a render manager,
// a dispatcher and the open document, publishes the Sky Replacement filter and shows the filter's sliders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Common.Core.DataModels.Parameters;
using Common.Core.Events.DocumentEvents;
using Common.Core.Interfaces;
using Common.Core.Interfaces.Filters;
using Common.Core.Interfaces.ImageView;
using Common.Core.Managers;
using Common.Core.Models.Zoom.Points;
using Common.Filters.Events;
using Common.Filters.Interfaces;
using Common.Filters.Models;
using Common.HorizonControl.Models;
using Common.HorizonControl.ViewModels;
using Common.HorizonControl.Views;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.Control;
using Common.Infrastructure.Events.TopToolbarEnabledEvents;
using MiplWrapper;
using Prism.Events;

namespace HorizonExample
{
    /// <summary>
    /// Builds a working horizon-tool window around one Editor object, which serves as view, view
    /// model, render manager, dispatcher and document at once. MainWindow wires the horizon model
    /// and its two view models around the Editor, and places the tool view over a coloured image
    /// area beside a panel of sliders and toolbar buttons. Once the window has loaded, the view
    /// model is navigated to the Editor and the Sky Replacement filter is published with one
    /// suggested parameter, DetectedHorizon at 0.4. Slider drags update Effect.Value and publish
    /// EffectUpdated, SetEffectParameters moves the sliders, and a press on the image area goes to
    /// whatever StartDraw callback was last loaded.
    /// </summary>
    public class Editor : IImageView, IImageViewModel, IRenderManager, IDispatcher, IImageDocument
    {
        /// <summary>
        /// Returns the Editor itself, so settings loaded through the view model are the same
        /// ControlSettings that the image-area mouse handler reads.
        /// </summary>
        public IImageViewModel ViewModel => this;

        public IControlSettings ControlSettings { get; private set; }

        public Rect? PartImageZoom { get; set; }

        public bool IsMaskVisible { get; set; }

        public Size ImageSize => new Size(600, 400);

        public FlipRotateImageManager FlipRotateImageManager { get; } = new FlipRotateImageManager();

        /// <summary>
        /// Handlers are dropped when added, so none is ever called; the size returned above never
        /// changes.
        /// </summary>
        public event Action<Size> ImageSizeChanged
        {
            add { }
            remove { }
        }

        public void LoadControlSettings(IControlSettings controlSettings)
        {
            ControlSettings = controlSettings;
        }

        public void ResetControlSettings()
        {
            // After a reset, the image-area mouse handler finds null and ignores presses.
            ControlSettings = null;
        }

        public void BeginInvoke(Action action)
        {
            // Queues the action on the WPF application's dispatcher and returns at once;
            // Application.Current exists because Main creates the Application first.
            Application.Current.Dispatcher.BeginInvoke(action);
        }
    }

    public class Effect : IEffectDTO
    {
        public string ParamName { get; set; }

        public double Value { get; set; }

        public Slider Slider { get; set; }
    }

    public class SkyFilter : IFilterModel
    {
        /// <summary>
        /// The effects keep this order. MainWindow gives indices 0 to 2 sliders, while
        /// DetectedHorizon at index 3 gets none, so its Slider stays null and only its Value
        /// changes.
        /// </summary>
        public List<Effect> Effects { get; } = new[] { "Horizon", "Horizon Rotation", "HorizonSmooth", "DetectedHorizon" }
            .Select(name => new Effect { ParamName = name }).ToList();

        public FilterDTO GetDTO()
        {
            // ToList copies the list but not the effects, so users of the DTO share these Effect
            // objects and see their later values.
            return new FilterDTO { Effects = Effects.ToList<IEffectDTO>() };
        }

        public void SetEffectParameters(Dictionary<IEffectDTO, double> effectParameters, bool needUpdate)
        {
            foreach (var parameter in effectParameters)
            {
                // Every key must be an Effect from this program; any other IEffectDTO throws
                // InvalidCastException here.
                var effect = (Effect)parameter.Key;
                effect.Value = parameter.Value;
                if (effect.Slider != null)
                {
                    // WPF coerces the value into the slider's range and raises ValueChanged when
                    // it moves, which runs AddSlider's handler. For example, 500 for Horizon with
                    // the slider at 0 ends with Value 100 and publishes EffectUpdated.
                    effect.Slider.Value = parameter.Value;
                }
            }
        }
    }

    public class SuggestedParameter : IMiplParameter
    {
        public string Name { get; set; }

        public float Value { get; set; }

        public string GetName()
        {
            return Name;
        }

        public float GetValue()
        {
            return Value;
        }
    }

    public class MainWindow : Window
    {
        /// <summary>
        /// Field initializers run inside Startup on the UI thread. If this is the first use of
        /// EventContainer, the aggregator captures the dispatcher's SynchronizationContext, and
        /// Publish then posts handlers rather than calling them inline.
        /// </summary>
        private readonly IEventAggregator _eventAggregator = EventContainer.EventInstance.EventAggregator;
        private readonly Editor _editor = new Editor();
        private readonly SkyFilter _filter = new SkyFilter();

        public MainWindow()
        {
            var model = new HorizonModel(_editor);
            var settingsViewModel = new HorizonSettingsViewModel(model);
            // The same Editor object is passed for two of the view model's parameters.
            var viewModel = new HorizonViewModel(_editor, settingsViewModel, model, _editor);

            var imageArea = new Grid { Width = _editor.ImageSize.Width, Height = _editor.ImageSize.Height, Background = Brushes.SteelBlue };
            imageArea.Children.Add(new HorizonView { DataContext = viewModel });
            // The preview event reaches the grid before HorizonView's elements get the press, so
            // this handler runs even when HorizonTool marks the press handled.
            imageArea.PreviewMouseDown += (sender, e) =>
            {
                var position = e.GetPosition(imageArea);
                // Sends grid pixels, 0..600 by 0..400, not normalised values; nothing happens
                // until the tool has loaded settings.
                _editor.ControlSettings?.StartDraw(new ImagePoint { X = position.X, Y = position.Y });
            };

            var panel = new StackPanel { Width = 200, Margin = new Thickness(8) };
            panel.Children.Add(new HorizonSettingsView { DataContext = settingsViewModel });
            // The two horizon sliders span -100 to 100, and HorizonSmooth spans 0 to 400.
            AddSlider(panel, _filter.Effects[0], -100, 100);
            AddSlider(panel, _filter.Effects[1], -100, 100);
            AddSlider(panel, _filter.Effects[2], 0, 400);
            // Each button starts enabled and then follows every bool published on its toolbar
            // event.
            AddButton<ZoomEnabled>(panel, "Zoom");
            AddButton<CompareEnabled>(panel, "Compare");
            AddButton<QuickCompareEnabled>(panel, "Quick compare");

            var root = new DockPanel();
            DockPanel.SetDock(panel, Dock.Left);
            root.Children.Add(panel);
            root.Children.Add(imageArea);
            Content = root;
            Title = "Horizon tool";
            SizeToContent = SizeToContent.WidthAndHeight;

            // Navigation and the filter publish wait until the window has loaded, so the views
            // exist by then; Closed ends the navigation.
            Loaded += (sender, e) =>
            {
                viewModel.OnNavigateTo(_editor);
                _eventAggregator.GetEvent<FiltersEvents.SkyReplacementFilterChanged>().Publish(new FilterChangedParameters
                {
                    Filter = _filter,
                    SuggestedParameters = new List<IMiplParameter> { new SuggestedParameter { Name = "DetectedHorizon", Value = 0.4f } }
                });
            };
            Closed += (sender, e) => viewModel.OnNavigateFrom();
        }

        private void AddSlider(Panel panel, Effect effect, double minimum, double maximum)
        {
            effect.Slider = new Slider { Minimum = minimum, Maximum = maximum };
            effect.Slider.ValueChanged += (sender, e) =>
            {
                // Value is set before publishing, so subscribers that read the payload's Effect
                // see the new number.
                effect.Value = e.NewValue;
                _eventAggregator.GetEvent<EffectUpdated>().Publish(new EffectUpdatedParameters { Effect = effect });
            };
            panel.Children.Add(new Label { Content = effect.ParamName });
            panel.Children.Add(effect.Slider);
        }

        private void AddButton<TEvent>(Panel panel, string text) where TEvent : PubSubEvent<bool>, new()
        {
            var button = new Button { Content = text, Margin = new Thickness(0, 4, 0, 0) };
            _eventAggregator.GetEvent<TEvent>().Subscribe(isEnabled => button.IsEnabled = isEnabled, ThreadOption.UIThread);
            panel.Children.Add(button);
        }
    }

    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var application = new Application();
            // The window is built inside Startup, after the Application exists and its dispatcher
            // is running.
            application.Startup += (sender, e) => new MainWindow().Show();
            application.Run();
        }
    }
}
