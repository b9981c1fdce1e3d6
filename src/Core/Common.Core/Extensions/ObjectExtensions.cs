/*
 * Inline guard that returns its receiver unchanged or throws ArgumentNullException naming the
 * argument; value types never throw.
 */
using System;

namespace Common.Core.Extensions
{
    public static class ObjectExtensions
    {
        public static T OrThrowIfNull<T>(this T value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }

            return value;
        }
    }
}
