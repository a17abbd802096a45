// Stand-in for the SmartLocalization library: a small working replacement. Language files are
// resx-shaped XML under Resources/SmartLocalizationLanguage/, one per language code.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace SmartLocalization
{
	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

	public class SmartCultureInfo
	{
		public string languageCode;
		public SmartCultureInfo(string languageCode) { this.languageCode = languageCode; }
	}

	public class LanguageManager : MonoBehaviour
	{
		static LanguageManager instance;
		Dictionary<string, string> texts = new Dictionary<string, string>();

		public event ChangeLanguageEventHandler OnChangeLanguage;
		public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
					instance = FindObjectOfType(typeof(LanguageManager)) as LanguageManager;
				if (instance == null)
					instance = new GameObject("LanguageManager").AddComponent<LanguageManager>();
				return instance;
			}
		}

		public static bool HasInstance { get { return instance != null; } }

		void Awake() { Load("en"); }

		static TextAsset File(string languageCode)
		{
			return Resources.Load("SmartLocalizationLanguage/Language." + languageCode, typeof(TextAsset)) as TextAsset;
		}

		bool Load(string languageCode)
		{
			TextAsset file = File(languageCode);
			if (file == null)
			{
				Debug.LogError("LanguageManager: no language file for " + languageCode);
				return false;
			}
			texts = XDocument.Parse(file.text).Root.Elements("data").ToDictionary(d => (string)d.Attribute("name"), d => (string)d.Element("value"));
			CurrentlyLoadedCulture = new SmartCultureInfo(languageCode);
			return true;
		}

		public void ChangeLanguage(string languageCode)
		{
			if (Load(languageCode))
				OnChangeLanguage?.Invoke(this);
		}

		public string GetTextValue(string key)
		{
			return texts.TryGetValue(key, out string value) ? value : null;
		}

		/// <summary>The system's language (CultureInfo.CurrentUICulture, which follows LANG) when there is a file for it, else null.</summary>
		public SmartCultureInfo GetSupportedSystemLanguage()
		{
			string code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
			return File(code) != null ? new SmartCultureInfo(code) : null;
		}
	}
}
