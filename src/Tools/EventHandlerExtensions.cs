/*
 * Raise plain or generic event handlers only when a subscriber is attached, so callers need no
 * null check.
 */
using System;

namespace Mars.Common.Tools
{
  public static class EventHandlerExtensions
  {
      public static void RaiseSafe(this EventHandler handler, object sender, EventArgs args)
      {
          // A null handler is simply skipped.
          if (handler != null)
              handler(sender, args);
      }

      /// <summary>
      /// Same null guard, for typed event arguments.
      /// </summary>
      public static void RaiseSafe<TArgs>(this EventHandler<TArgs> handler, object sender, TArgs args)
          where TArgs : EventArgs
      {
          if (handler != null)
              handler(sender, args);
      }
  }
}
