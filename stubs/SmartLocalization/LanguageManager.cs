// Stand-in for SmartLocalization's LanguageManager: the texts of a language come from its file
// Resources/Localization/<code>.json, one flat JSON object of key to text.
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace SmartLocalization
{
    public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

    public class LanguageManager
    {
        private static LanguageManager _instance;

        private Dictionary<string, string> _texts = new Dictionary<string, string>();

        public static LanguageManager Instance
        {
            get { return _instance ?? (_instance = new LanguageManager()); }
        }

        public static bool HasInstance
        {
            get { return _instance != null; }
        }

        public event ChangeLanguageEventHandler OnChangeLanguage;

        public string defaultLanguage = "en";

        public string LoadedLanguage { get; private set; }

        /// <summary>
        /// Loads the language's file and tells the listeners; a language with no file changes
        /// nothing.
        /// </summary>
        public void ChangeLanguage(string languageCode)
        {
            var file = Resources.Load<TextAsset>("Localization/" + languageCode);
            if (file == null)
            {
                Debug.LogWarning("SmartLocalization: no language file for " + languageCode);
                return;
            }
            _texts = JsonConvert.DeserializeObject<Dictionary<string, string>>(file.text);
            LoadedLanguage = languageCode;
            if (OnChangeLanguage != null)
            {
                OnChangeLanguage(this);
            }
        }

        /// <summary>
        /// The text of the key in the loaded language, or null when the file has no such key.
        /// </summary>
        public string GetTextValue(string key)
        {
            string value;
            return _texts.TryGetValue(key, out value) ? value : null;
        }
    }
}
