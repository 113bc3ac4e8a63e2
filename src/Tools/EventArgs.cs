/*
 * Event arguments carrying a single settable Data value of type T.
 */
using System;

namespace Mars.Common.Tools
{
  public class EventArgs<T> : EventArgs
  {
      public T Data { get; set; }
  }
}
