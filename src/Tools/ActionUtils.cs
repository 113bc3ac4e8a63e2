/*
 * Adapts a handler typed for T into one typed for U.
 */
using System;

namespace Mars.Common.Tools
{
    public static class ActionUtils
    {
        public static Action<U> CastArg<U, T>(this Action<T> source)
            where U : class 
            where T : class
        {
            // The argument is converted with as, so a U that is not a T reaches the handler as
            // null instead of throwing.
            return x => source(x as T);
        }
    }
}
