using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace WinFrmTalk
{
    /// <summary>
    /// 多语言: translated texts for the configured language (Applicate.Language), read from
    /// Language/&lt;language&gt;.xml in the program folder (&lt;resources&gt;&lt;string name="key"&gt;text&lt;/string&gt;...).
    /// Without that file, or for a key it lacks, the built-in Chinese text the caller passes is used.
    /// </summary>
    public static class LanguageXmlUtils
    {
        private static Dictionary<string, string> texts;

        private static Dictionary<string, string> Texts
        {
            get
            {
                if (texts == null)
                {
                    var loaded = new Dictionary<string, string>();
                    string path = Path.Combine(AppDirectory.AppCurrentDirectory, "Language", Applicate.Language + ".xml");
                    if (File.Exists(path))
                    {
                        foreach (var item in XDocument.Load(path).Root.Elements("string"))
                        {
                            loaded[(string)item.Attribute("name") ?? ""] = item.Value;
                        }
                    }
                    texts = loaded;
                }
                return texts;
            }
        }

        /// <summary>A translation file for the configured language was found.</summary>
        public static bool HasTranslation => Texts.Count > 0;

        public static string GetValue(string key, string defaultText)
        {
            return GetValue(key, defaultText, false);
        }

        /// <summary>
        /// isLabel: the text is a caption that runs into the text after it (a field name); a
        /// translated caption in a language that is not Chinese then gets a separating space.
        /// </summary>
        public static string GetValue(string key, string defaultText, bool isLabel)
        {
            if (key == null || !Texts.TryGetValue(key, out string value) || string.IsNullOrEmpty(value))
            {
                return defaultText;
            }
            return isLabel && Applicate.LANGUAGE_TAG != "zh" ? value + " " : value;
        }
    }
}
