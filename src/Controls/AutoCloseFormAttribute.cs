/*
 * Defines a data-free marker attribute that can be applied at most once per class.
 */
using System;

namespace Mars.Common.Controls {
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class AutoCloseFormAttribute : Attribute {
        public AutoCloseFormAttribute() { }
    }
}
