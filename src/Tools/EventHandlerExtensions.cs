using System;

namespace Mars.Common.Tools
{
  public static class EventHandlerExtensions
  {
      public static void RaiseSafe(this EventHandler handler, object sender, EventArgs args)
      {
          // The local copy is the parameter itself, so a null handler is simply skipped.
          EventHandler copy = handler;
          if (copy != null)
              copy(sender, args);
      }

      public static void RaiseSafe<TArgs>(this EventHandler<TArgs> handler, object sender, TArgs args)
          where TArgs : EventArgs
      {
          EventHandler<TArgs> copy = handler;
          if (copy != null)
              copy(sender, args);
      }
  }
}
