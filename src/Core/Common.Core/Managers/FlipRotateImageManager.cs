/*
 * Holds the document's flip and rotate state, which starts unflipped with angle 0.
 */
using Common.Infrastructure.Models.FlipRotate;

namespace Common.Core.Managers
{
    public class FlipRotateImageManager
    {
        public FlipRotateInfo FlipRotateInfo { get; set; } = new FlipRotateInfo();
    }
}
