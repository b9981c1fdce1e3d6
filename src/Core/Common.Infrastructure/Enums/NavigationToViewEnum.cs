/*
 * Control type reported through IControlSettings; GraduatedFilter is its only member.
 */
namespace Common.Infrastructure.Enums
{
    public enum NavigationToViewEnum
    {
        GraduatedFilter
    }
}
