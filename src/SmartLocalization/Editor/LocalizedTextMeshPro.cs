using System;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;


namespace SmartLocalization.Editor
{
    [RequireComponent(typeof(TMPro.TextMeshPro))]
    public class LocalizedTextMeshPro : MonoBehaviour
    {
        private TMPro.TextMeshPro textObject;

        private string defaultFontName;
		private string defaultFontMaterialEffectName;

        public string localizedKey = string.Empty;

        void Awake()
        {
            textObject = GetComponent<TMPro.TextMeshPro>();
            defaultFontName = textObject.font.name;

			// Strips the font name and the " (Instance)" suffix to leave the effect part, e.g.
			// "Arial Outline (Instance)" with font "Arial" gives " Outline".
			defaultFontMaterialEffectName = textObject.fontMaterial.name.Replace(defaultFontName, string.Empty);
			defaultFontMaterialEffectName = defaultFontMaterialEffectName.Replace(" (Instance)", string.Empty);
		}


		private void Start()
        {
            var languageManager = LanguageManager.Instance; 
            languageManager.OnChangeLanguage += new ChangeLanguageEventHandler(OnChangeLanguage);
           
            // Applies the language loaded at start without waiting for a change event.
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

        /// <summary>
        /// On first enable Awake has run but Start has not; afterwards this refreshes text whenever
        /// the object is re-enabled.
        /// </summary>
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
            // Checked first so Instance is not touched when no manager is left.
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
