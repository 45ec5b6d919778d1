/*
 * Holds the localized text table. Initialize clears it; Load then adds entries either from
 * embedded .lng resources for the current Language or from a dictionary, and LoadCustomLanguage
 * overlays the CustomLanguage section of the terminal configuration. Each load overwrites existing
 * keys, so the last source loaded wins. GetText looks keys up and falls back to a derived default.
 * Language must be set before loading, because only matching resources and sections are read.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Xamarin.Forms;
using TorsaLin.Helpers;
using Syvidex.IO;

namespace TorsaLin
{
    public static class L10N
    {
        static object _configurationChangedSubscriber;
        static string language = "en";
        static readonly IList<string> supportedLanguages = new List<string> { "en", "nb", "sv" };

        public static string Language
        {
            get { return language; }
            set
            {
                // Unsupported codes are ignored and the previous language stays, so setting "de"
                // keeps "en".
                if (supportedLanguages.Contains(value))
                    language = value;
            }
        }

        public static Action<string> OnDebug { get; set; }

        static Dictionary<string, string> texts = new Dictionary<string, string>();

        public static void Load(Assembly assembly)
        {
            foreach (string name in assembly.GetManifestResourceNames())
            {
                if (name.EndsWith(".lng"))
                {
                    var parts = name.Split('.');
                    // The language is the second-to-last dot segment, lower-cased, so
                    // "App.Texts.NB.lng" counts as "nb".
                    if (parts[parts.Length - 2].ToLower() != Language)
                        continue;

                    using (var reader = new StreamReader(assembly.GetManifestResourceStream(name), Encoding.UTF8, false))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            line = line.TrimStart();
                            if (line.Length <= 0 || line[0] == '#')
                                continue;

                            // Split at the first '=' only, so values may contain '='.
                            var kv = line.Split(new char[] { '=' }, 2);
                            if (kv.Length == 2)
                            {
                                // A literal backslash-n in the file becomes a platform newline.
                                var value = kv[1].Replace("\\n", Environment.NewLine);
                                // Surrounding quotes are removed only when text lies between them,
                                // so a quoted Hi becomes Hi, and an empty quoted pair is kept as
                                // two quote characters.
                                if (value.StartsWith("\"") && value.EndsWith("\"") && value.Length > 2)
                                {
                                    value = value.Substring(1, value.Length - 2);
                                }
                                texts[kv[0]] = value;
                            }
                        }
                    }
                }
            }
        }

        public static void Load(Dictionary<string, string> language)
        {
            foreach (var item in language)
            {
                texts[item.Key] = item.Value;
            }
        }

        public static void LoadCustomLanguage()
        {
            var ini = IniReader.FromString(Helpers.Settings.TerminalConfiguration);
            // Reads the section named for the current language, for example CustomLanguage:sv,
            // with the same line rules as the .lng files.
            foreach (string line in ini.ReadSection($"CustomLanguage:{Language}").Select(x => x.TrimStart()))
            {
                if (line.Length <= 0 || line[0] == '#')
                    continue;

                var kv = line.Split(new char[] { '=' }, 2);
                if (kv.Length == 2)
                {
                    var value = kv[1].Replace("\\n", Environment.NewLine);
                    if (value.StartsWith("\"") && value.EndsWith("\"") && value.Length > 2)
                    {
                        value = value.Substring(1, value.Length - 2);
                    }
                    texts[kv[0]] = value;
                }
            }
        }

        public static string GetText(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                return GetText(name, name);
            }

            return string.Empty;
        }


        /// <summary>
        /// Missing keys fall back to the default after its first dot: "Main.Title" gives "Title",
        /// "a.b.c" gives "b.c", and ".x" stays whole because its dot is at index 0.
        /// </summary>
        public static string GetText(string name, string defaultvalue)
        {
            if (texts.ContainsKey(name))
                return texts[name];

            var index = defaultvalue.IndexOf('.');
            if (index > 0)
                defaultvalue = defaultvalue.Substring(index + 1);

            return defaultvalue;
        }

        public static void Initialize()
        {
            texts = new Dictionary<string, string>();

            // The subscriber object keeps a repeat call to Initialize from subscribing twice; the
            // handler reapplies custom texts whenever the configuration changes.
            if (_configurationChangedSubscriber == null)
            {
                _configurationChangedSubscriber = new object();
                MessagingCenter.Subscribe<SyncMessage>(_configurationChangedSubscriber, SyncMessage.ConfigurationChanged, (message) =>
                {
                    LoadCustomLanguage();
                });
            }
        }
    }
}
