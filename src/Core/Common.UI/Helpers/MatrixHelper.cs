/*
 * Returns the size of the box bounding a rectangle after the matrix is applied; a 90-degree
 * rotation of 600x400 gives 400x600.
 */
using System.Windows;
using System.Windows.Media;

namespace Common.UI.Helpers
{
    public static class MatrixHelper
    {
        public static Size GetTransformedSize(Matrix matrix, Size size)
        {
            var bounds = new Rect(size);
            bounds.Transform(matrix);
            return bounds.Size;
        }
    }
}
