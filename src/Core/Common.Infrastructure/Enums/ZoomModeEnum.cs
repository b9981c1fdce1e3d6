/*
 * Starting zoom mode for IControlSettings; Fit is its only member.
 */
namespace Common.Infrastructure.Enums
{
    public enum ZoomModeEnum
    {
        Fit
    }
}
