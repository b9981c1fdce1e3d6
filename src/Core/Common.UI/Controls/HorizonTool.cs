/*
 * Draws a horizon line and lets the user move it: a left drag sets its height, a right drag its
 * angle, and the wheel the gap to two dashed blend lines. CenterPoint, AngleRadians and
 * BlendDistance bind two-way to same-named DataContext properties. The centre is a 0..1 fraction
 * of the element's size, and the blend is a fraction of half its height. GradientChangedCommand
 * receives true while a drag moves and false when a drag ends or the wheel turns.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Common.UI.Controls
{
    public class HorizonTool : FrameworkElement
    {
        /// <summary>
        /// AffectsRender redraws on each change, and BindsTwoWayByDefault lets the constructor's
        /// plain path bindings write user edits back.
        /// </summary>
        private const FrameworkPropertyMetadataOptions BoundOptions = FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault;

        public static readonly DependencyProperty CenterPointProperty = DependencyProperty.Register(
            nameof(CenterPoint), typeof(Point), typeof(HorizonTool), new FrameworkPropertyMetadata(default(Point), BoundOptions));

        public static readonly DependencyProperty AngleRadiansProperty = DependencyProperty.Register(
            nameof(AngleRadians), typeof(double), typeof(HorizonTool), new FrameworkPropertyMetadata(0d, BoundOptions));

        public static readonly DependencyProperty BlendDistanceProperty = DependencyProperty.Register(
            nameof(BlendDistance), typeof(double), typeof(HorizonTool), new FrameworkPropertyMetadata(0d, BoundOptions));

        public static readonly DependencyProperty GradientChangedCommandProperty = DependencyProperty.Register(
            nameof(GradientChangedCommand), typeof(ICommand), typeof(HorizonTool));

        private readonly Pen _linePen = new Pen(Brushes.White, 2);
        private readonly Pen _blendPen = new Pen(Brushes.White, 1) { DashStyle = DashStyles.Dash };
        /// <summary>
        /// Set on every left or right press, even mid-drag, so moves and release follow whichever
        /// button was pressed last.
        /// </summary>
        private MouseButton _dragButton;

        public Point CenterPoint
        {
            get => (Point)GetValue(CenterPointProperty);
            set => SetValue(CenterPointProperty, value);
        }

        public double AngleRadians
        {
            get => (double)GetValue(AngleRadiansProperty);
            set => SetValue(AngleRadiansProperty, value);
        }

        public double BlendDistance
        {
            get => (double)GetValue(BlendDistanceProperty);
            set => SetValue(BlendDistanceProperty, value);
        }

        public ICommand GradientChangedCommand
        {
            get => (ICommand)GetValue(GradientChangedCommandProperty);
            set => SetValue(GradientChangedCommandProperty, value);
        }

        public HorizonTool()
        {
            // Clips the line, which is drawn far longer than the element.
            ClipToBounds = true;
            RenderTransformOrigin = new Point(0.5, 0.5);
            // Size and transform come from the DataContext; the bound transform turns about the
            // centre set above.
            SetBinding(WidthProperty, "ImageControlWidth");
            SetBinding(HeightProperty, "ImageControlHeight");
            SetBinding(RenderTransformProperty, "MatrixTransform");
            SetBinding(CenterPointProperty, nameof(CenterPoint));
            SetBinding(AngleRadiansProperty, nameof(AngleRadians));
            SetBinding(BlendDistanceProperty, nameof(BlendDistance));
            SetBinding(GradientChangedCommandProperty, nameof(GradientChangedCommand));
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Converts the normalised centre to pixels: (0.5, 0.3) on 600x400 gives (300, 120).
            var center = new Point(CenterPoint.X * RenderSize.Width, CenterPoint.Y * RenderSize.Height);
            // A half-length of width plus height is at least the diagonal, so from any centre
            // inside the element, both ends fall outside it at any angle.
            var along = new Vector(Math.Cos(AngleRadians), Math.Sin(AngleRadians)) * (RenderSize.Width + RenderSize.Height);
            var across = new Vector(-Math.Sin(AngleRadians), Math.Cos(AngleRadians)) * (BlendDistance * RenderSize.Height / 2);

            // The transparent fill makes every point hit-testable, so presses away from the lines
            // still reach the element.
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));
            drawingContext.DrawLine(_blendPen, center - along - across, center + along - across);
            drawingContext.DrawLine(_blendPen, center - along + across, center + along + across);
            drawingContext.DrawLine(_linePen, center - along, center + along);
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left || e.ChangedButton == MouseButton.Right)
            {
                _dragButton = e.ChangedButton;
                CaptureMouse();
                e.Handled = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Moving without a drag changes nothing.
            if (!IsMouseCaptured)
            {
                return;
            }

            var position = e.GetPosition(this);
            if (_dragButton == MouseButton.Left)
            {
                // A left drag moves only Y, clamped to 0..1; for example, the pointer at y 500 on
                // a 400-high element gives 1.
                CenterPoint = new Point(CenterPoint.X, Math.Max(0, Math.Min(1, position.Y / ActualHeight)));
            }
            else
            {
                var angle = Math.Atan2(position.Y - CenterPoint.Y * ActualHeight, position.X - CenterPoint.X * ActualWidth);
                // Folds the angle into -π/2..π/2, because opposite directions give the same line;
                // a pointer straight left yields π, stored as 0.
                AngleRadians = angle > Math.PI / 2 ? angle - Math.PI : angle < -Math.PI / 2 ? angle + Math.PI : angle;
            }

            // Fires on every move during a drag, even when nothing changed.
            GradientChangedCommand?.Execute(true);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            if (IsMouseCaptured && e.ChangedButton == _dragButton)
            {
                ReleaseMouseCapture();
                GradientChangedCommand?.Execute(false);
            }
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            // A standard 120-unit notch changes the blend by 0.01, and scrolling down never takes
            // it below 0.
            BlendDistance = Math.Max(0, BlendDistance + e.Delta / 12000d);
            GradientChangedCommand?.Execute(false);
        }
    }
}
