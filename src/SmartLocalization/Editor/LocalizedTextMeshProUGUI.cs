using System;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;


namespace SmartLocalization.Editor
{
    [RequireComponent(typeof(TMPro.TextMeshProUGUI))]
    public class LocalizedTextMeshProUGUI : MonoBehaviour
    {
        private TMPro.TextMeshProUGUI textObject;

        private string defaultFontName;
		private string defaultFontMaterialEffectName;

        public string localizedKey = string.Empty;

        void Awake()
        {
            textObject = GetComponent<TMPro.TextMeshProUGUI>();
            defaultFontName = textObject.font.name;

			// Leaves only the effect part of the material name, e.g. "Arial Outline (Instance)"
			// with font "Arial" gives " Outline".
			defaultFontMaterialEffectName = textObject.fontMaterial.name.Replace(defaultFontName, string.Empty);
			defaultFontMaterialEffectName = defaultFontMaterialEffectName.Replace(" (Instance)", string.Empty);
		}


		private void Start()
        {
            var languageManager = LanguageManager.Instance; 
            languageManager.OnChangeLanguage += new ChangeLanguageEventHandler(OnChangeLanguage);
           
            // Applies the initial language here instead of waiting for a change event.
            OnChangeLanguage(languageManager);
        }

        private void UpdateTextField()
        {
            textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
        }

        public void UpdateLocalizedKey(string localizedKey)
        {
            this.localizedKey = localizedKey;
            UpdateTextField();
        }

        void OnEnable()
        {
            // Check if the required components are there
            if (textObject != null && !string.IsNullOrEmpty(localizedKey))
            {
                UpdateTextField();                
            }
        }

        void OnDestroy()
        {
            // Avoids touching Instance when no manager remains.
            if (LanguageManager.HasInstance)
            {
                LanguageManager.Instance.OnChangeLanguage -= new ChangeLanguageEventHandler(OnChangeLanguage);
            }
        }

        void OnChangeLanguage(LanguageManager thisLanguageManager)
        {
			// get the language code
			string LanguageCode = LanguageManager.Instance.CurrentlyLoadedCulture.languageCode;

			// get localized font name
			string fontName = LocalizedFonts.Instance.GetFontName(defaultFontName, LanguageCode);

			// only swap font if there is one and it's of a different name
			if(fontName == null || textObject.font.name == fontName)
			{
				if (!string.IsNullOrEmpty(localizedKey))
					UpdateTextField();
				return;
			}

			// swap font
			textObject.font = LocalizedFonts.Instance.GetFont(fontName);

			// recreate font material effect name
			// (texture & color will remain the same)
			string materialName = fontName + defaultFontMaterialEffectName;

			// attempt to load material; if isn't existent nothing will happen
			Material material = Resources.Load(materialName, typeof(Material)) as Material; 
			if (material != null)
				textObject.fontMaterial = material;

			// update text
			if (!string.IsNullOrEmpty(localizedKey))
				UpdateTextField();
		}
    }
}
