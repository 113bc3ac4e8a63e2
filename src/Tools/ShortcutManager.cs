/*
 * Maps key combinations to actions. Handle returns false for unknown keys so the caller can
 * process them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Mars.Common.Tools
{
	public class ShortcutManager
	{
		private readonly Dictionary<Keys, Action> handlers = new Dictionary<Keys, Action>();

		public void AddShortcut(Keys keys, Action handler)
		{
			// Dictionary.Add throws if the same keys are registered twice.
			handlers.Add(keys, handler);
		}

		public bool Handle(Keys keys)
		{
			Action action;
			if (handlers.TryGetValue(keys, out action))
			{
				action();
				return true;
			}
			return false;
		}
	}
}
