/*
 * Page objects serve as identity keys for wizard pages and carry only whether Back is allowed;
 * PageEventArgs carries a page's request to advance or to be treated as last.
 */
using System;

namespace Mars.Common.Wizard
{
    public class Page
    {
        /// <summary>
        /// A page returns this sentinel when the wizard should take the next page in order.
        /// </summary>
        public static readonly Page Unknown = new Page();

        public bool IsBackEnabled { get; private set; }

        /// <summary>
        /// First and Last are static, so one pair is shared across the whole process.
        /// </summary>
        public static Page First { get; set; }

        public static Page Last { get; set; }

        public Page() : this(true)
        { }

        public Page(bool isBackEnabled)
        {
            IsBackEnabled = isBackEnabled;
        }
    }

    public class PageEventArgs : EventArgs
    {
        /// <summary>
        /// A shared instance whose two flags start false.
        /// </summary>
        public static readonly PageEventArgs Default = new PageEventArgs();

        public PageEventArgs()
        { }

        public bool DoNext { get; set; }

        public bool IsLastPage { get; set; }
    }
}
