using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SFAdministrationTool
{
    /// <summary>
    /// Gives the shown texts in the language of Locale. A translation file holds one text a line:
    /// "LCID&lt;TAB&gt;key&lt;TAB&gt;text", UTF-8; blank lines and lines starting with '#' are
    /// skipped. A key without a translation is shown as it is, less any "~suffix" that tells equal
    /// English words apart.
    /// </summary>
    public class TorvidexLoc
    {
        protected static TorvidexLoc _Instance = new TorvidexLoc();

        protected int _Locale = 1033;

        //言語ごとの翻訳 (LCID -> key -> text)
        protected Dictionary<int, Dictionary<string, string>> _Texts = new Dictionary<int, Dictionary<string, string>>();

        public static TorvidexLoc GetLoc()
        {
            return _Instance;
        }

        public int Locale
        {
            get { return _Locale; }
            set { _Locale = value; }
        }

        /// <summary>
        /// Reads a translation file; a missing file adds nothing, so every text stays English.
        /// </summary>
        public void AddLocalizeSrc(string path)
        {
            if (!System.IO.File.Exists(path))
            {
                TraceLog.GetTrace().Trace("Localize file not found : " + path);
                return;
            }

            foreach (string line in System.IO.File.ReadAllLines(path, Encoding.UTF8))
            {
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] items = line.Split('\t');
                int lcid;
                if (items.Length != 3 || !int.TryParse(items[0], out lcid))
                {
                    continue;
                }
                if (!_Texts.ContainsKey(lcid))
                {
                    _Texts[lcid] = new Dictionary<string, string>();
                }
                _Texts[lcid][items[1]] = items[2];
            }
        }

        public string Loc(string key)
        {
            string text;
            Dictionary<string, string> texts;
            if (_Texts.TryGetValue(_Locale, out texts) && texts.TryGetValue(key, out text))
            {
                return text;
            }

            int pos = key.IndexOf('~');
            if (pos >= 0)
            {
                return key.Substring(0, pos);
            }
            return key;
        }
    }
}
