/*
 * Guard helpers that throw an argument exception carrying the parameter's name when a value is
 * null, blank or out of range.
 */
using System;

namespace Mars.Common.Tools
{
    public static class ArgumentExtensions
    {
        public static void NotNullOrEmpty(this String value, String name)
        {
            // Whitespace-only strings count as empty, and both cases throw ArgumentNullException.
            if (String.IsNullOrWhiteSpace(value))
            {
                throw new ArgumentNullException(name);
            }
        }

        public static void NotNull(this Object value, String name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }

        public static void InRange(this int value, int min, int max, String name)
        {
            // Both bounds are inclusive: InRange(5, 1, 5) passes and 6 throws.
            if (value < min || value > max)
            {
                throw new ArgumentOutOfRangeException(name);
            }
        }
    }
}
