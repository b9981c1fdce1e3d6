/*
 * Mutable pair of double coordinates passed to a tool's StartDraw callback.
 */
namespace Common.Core.Models.Zoom.Points
{
    public class ImagePoint
    {
        public double X { get; set; }

        public double Y { get; set; }
    }
}
