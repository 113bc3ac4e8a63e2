/*
 * Keeps the UI languages the application offers and the one currently selected, with English
 * selected from the start. LoadList rebuilds the list from English plus startup subfolders named
 * after known cultures. Selecting by object or id resolves against that list, falls back to
 * English, and sets the thread's UI culture; before LoadList only English can be chosen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Mars.Common.Tools
{
  public static class Languages
  {
      [System.ComponentModel.Localizable(false)]
      public class Language : IEquatable<Language>
      {
        private readonly string id;
        private readonly string englishName;
        private readonly string name;

        /// <summary>
        /// Display text is the native name, followed for any id other than "en" by the English name
        /// in parentheses, e.g. id "fr", name "Français", English name "French" gives "Français
        /// (French)".
        /// </summary>
        private string Name
        {
          get
          {
            var name = new StringBuilder(this.name);

            if (id != "en")
            {                
                name.AppendFormat(" ({0})", englishName);
            }
            
            return name.ToString();  
          }
        }

        public string Id
        {
          get { return id; }
        }

        /// <summary>
        /// Returns an empty string for null or empty input; otherwise it upper-cases only the first
        /// character, using the current culture's rules.
        /// </summary>
        private static string UppercaseFirst(string s)
        {
          if (String.IsNullOrEmpty(s))
          {
              return String.Empty;
          }

          char[] a = s.ToCharArray();
          a[0] = Char.ToUpper(a[0]);
          return new String(a);
        }

        public Language(string id, string name, string englishName)
        {
          this.id = id;
          this.name = UppercaseFirst(name);
          this.englishName = UppercaseFirst(englishName);
        }

        /// <summary>
        /// Two languages are equal when their ids match exactly (ordinal, case-sensitive) and the
        /// names are ignored, which GetHashCode mirrors by hashing the id alone.
        /// </summary>
        public bool Equals(Language other)
        {
          if (ReferenceEquals(other, null))
          {
              return false;
          }

          if (ReferenceEquals(this, other))
          {
              return true;
          }

          return Equals(other.id, id);
        }

        public override bool Equals(object obj)
        {
          if (obj == null) return false;
          if (ReferenceEquals(this, obj)) return true;
          if (obj.GetType() != typeof (Language)) return false;
          return Equals((Language)obj);
        }

        public override int GetHashCode()
        {
          return id != null ? id.GetHashCode() : 0;
        }

        public static bool operator ==(Language left, Language right)
        {
          return Equals(left, right);
        }

        public static bool operator !=(Language left, Language right)
        {
          return !Equals(left, right);
        }

        // it'll be displayed in combo box so needs to have ToString()
        public override string ToString()
        {
          return Name;
        }
      }

    private static readonly Language eng;

    private static readonly List<Language> languages = new List<Language>();
    private static Language selected;

    static Languages()
    {
      var english = CultureInfo.GetCultureInfo("en");
      eng = new Language(english.Name, english.NativeName, english.EnglishName);
      selected = eng;
    }

    public static void LoadList()
    {
      var notLangDirs = new List<string>
                          {
                            "images"
                          };

      // Candidates are the immediate subfolders of the executable's folder. "images" is excluded
      // by name, and only folders whose lowercased name matches a known culture name, ignoring
      // case, become languages.
      var suboutputFolderList = Directory.GetDirectories(Application.StartupPath);

      // Clearing first makes repeated calls rebuild the list rather than append to it, with
      // English always first.
      languages.Clear();

      languages.Add(eng);

      var knownCultures = CultureInfo.GetCultures(CultureTypes.AllCultures);

      // Languages already in the list, compared by id, are skipped, so an "en" folder does not add
      // English twice.
      var newLanguages = 
        from path in suboutputFolderList
        let name = new DirectoryInfo(path).Name.ToLowerInvariant()
        where !notLangDirs.Contains(name)
        where knownCultures.Any(ci => string.Equals(ci.Name, name, StringComparison.OrdinalIgnoreCase))
        let ci = CultureInfo.GetCultureInfo(name)
        select new Language(ci.Name, ci.NativeName, ci.EnglishName) into language
        where !languages.Contains(language)
        select language;

      languages.AddRange(newLanguages);
    }

    public static Language[] GetList()
    {
      return languages.ToArray();
    }

    public static string SelectedId
    {
      get { return selected.Id; }
      set
      {
        // Ids are matched exactly. An unknown id makes Find return null, which the setter below
        // turns into English.
        SelectedLanguage = languages.Find(x => x.Id == value);
      }
    }

    public static Language SelectedLanguage
    {
      get { return selected; }
      set
      {
        // Anything not in the loaded list, including null, falls back to English, also before
        // LoadList, while the list is empty.
        var selectedId = languages.Contains(value) ? value.Id : eng.Id;

        // The stored object is the list's own instance or eng, never the caller's object.
        selected = languages.Find(x => x.Id == selectedId) ?? eng;
        
        AdjustCurrentThreadCulture();
      }
    }

    /// <summary>
    /// Affects only the calling thread; other threads keep their UI culture.
    /// </summary>
    public static void AdjustCurrentThreadCulture()
    {
        // change culture for this thread
        Thread.CurrentThread.CurrentUICulture = new CultureInfo(SelectedId);
    }
  }
}
