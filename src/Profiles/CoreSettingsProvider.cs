/*
 * Stores .NET application settings in one section of a shared JSON file. Reading loads the whole
 * file and takes this section's dictionary. Writing reloads the file, replaces only this section
 * and rewrites the file, so other sections are kept, including any written since the last read.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Web.Script.Serialization;

namespace Mars.Common.Profiles
{
	/// <summary>
	/// Keeps each setting's serialized value in its section of the JSON file
	/// Environment.DefaultConfFile; with no file or no stored value the default applies.
	/// </summary>
	internal class CoreSettingsProvider : SettingsProvider
	{
		private readonly string section;

		public CoreSettingsProvider(string section)
		{
			this.section = section;
		}

		public override string ApplicationName { get; set; }

		public override void Initialize(string name, NameValueCollection config)
		{
			// The base provider rejects an empty name, so the section name is used in its place.
			base.Initialize(string.IsNullOrEmpty(name) ? section : name, config);
		}

		public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
		{
			var stored = GetSection(Load());
			var values = new SettingsPropertyValueCollection();
			foreach (SettingsProperty property in collection)
			{
				var value = new SettingsPropertyValue(property);
				if (stored.TryGetValue(property.Name, out var serialized) && serialized != null)
					value.SerializedValue = serialized;
				value.IsDirty = false;
				values.Add(value);
			}
			return values;
		}

		public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
		{
			var root = Load();
			var stored = GetSection(root);
			foreach (SettingsPropertyValue value in collection)
				stored[value.Name] = value.SerializedValue;
			// GetSection returns a copy, so the changed section must be put back into root, or the
			// file would keep the old values.
			root[section] = stored;

			var file = Environment.DefaultConfFile;
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, JSONBeautifier.Beautify(new JavaScriptSerializer().Serialize(root)));
		}

		private static Dictionary<string, object> Load()
		{
			var file = Environment.DefaultConfFile;
			if (!File.Exists(file))
				return new Dictionary<string, object>();
			return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(File.ReadAllText(file))
				?? new Dictionary<string, object>();
		}

		private Dictionary<string, object> GetSection(Dictionary<string, object> root)
		{
			// A missing section, or one that is not a JSON object, gives an empty dictionary;
			// otherwise the copy can be changed without touching root.
			return root.TryGetValue(section, out var stored) && stored is IDictionary<string, object> values
				? new Dictionary<string, object>(values)
				: new Dictionary<string, object>();
		}
	}
}
