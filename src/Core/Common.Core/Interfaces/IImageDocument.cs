/*
 * Document contract exposing the flip-and-rotate state of the open image.
 */
using Common.Core.Managers;

namespace Common.Core.Interfaces
{
    public interface IImageDocument
    {
        FlipRotateImageManager FlipRotateImageManager { get; }
    }
}
