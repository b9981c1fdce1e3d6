/*
 * Maps points and angles between flipped-and-rotated display and the stored image, in 0..1
 * coordinates. GetTransform flips first and then rotates by degrees.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Common.Infrastructure.Models.FlipRotate;

namespace Common.Infrastructure.Logics
{
    public static class FlipRotateHelper
    {
        public static TransformGroup GetTransform(FlipRotateInfo flipRotateInfo)
        {
            var transform = new TransformGroup();
            transform.Children.Add(new ScaleTransform(flipRotateInfo.FlipHorizontal ? -1 : 1, flipRotateInfo.FlipVertical ? -1 : 1));
            transform.Children.Add(new RotateTransform(flipRotateInfo.RotationAngle));
            return transform;
        }

        public static bool CheckForFlipRotate(FlipRotateInfo flipRotateInfo)
        {
            return flipRotateInfo.FlipHorizontal || flipRotateInfo.FlipVertical || flipRotateInfo.RotationAngle != 0;
        }

        public static Point InvertFlipRotateTransformPoint(Point point, FlipRotateInfo flipRotateInfo)
        {
            var matrix = GetTransform(flipRotateInfo).Value;
            matrix.Invert();
            var centre = new Point(0.5, 0.5);
            // Undoes the transform about the centre (0.5, 0.5). For example, with FlipHorizontal
            // alone, (0.2, 0.3) becomes (0.8, 0.3).
            return centre + matrix.Transform(point - centre);
        }

        public static double InvertFlipRotateTransformAngle(double angleRadians, FlipRotateInfo flipRotateInfo)
        {
            var angle = angleRadians - flipRotateInfo.RotationAngle * Math.PI / 180;
            // One flip reverses the sense of angles, and two flips cancel. For example, 0.5 rad
            // with 90 degrees and FlipHorizontal gives -(0.5 - 1.5708) = 1.0708.
            return flipRotateInfo.FlipHorizontal != flipRotateInfo.FlipVertical ? -angle : angle;
        }
    }
}
