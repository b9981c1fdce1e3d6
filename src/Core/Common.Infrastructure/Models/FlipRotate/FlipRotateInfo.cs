/*
 * Flip flags plus a rotation in degrees, which FlipRotateHelper converts to radians where needed.
 */
namespace Common.Infrastructure.Models.FlipRotate
{
    public class FlipRotateInfo
    {
        public bool FlipHorizontal { get; set; }

        public bool FlipVertical { get; set; }

        public double RotationAngle { get; set; }
    }
}
