/*
 * Reads an XML text asset that maps each default font name to per-language font names, and loads
 * each named TextMeshPro font asset from Resources only once. Awake deserializes the XML into the
 * static fontsXD and fills the fonts list. GetFontName walks fontsXD to pick the name for a
 * language, and GetFont finds the loaded asset with that name, so both lookups depend on Awake
 * having run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using TMPro;


public class LocalizedFonts : MonoBehaviour
{
	public TextAsset xmlFile;
	public static FontsXD fontsXD;
	public List<TMP_FontAsset> fonts;

	private static LocalizedFonts _instance = null;

	public static LocalizedFonts Instance
	{
		get
		{
			// Lazily finds a LocalizedFonts in the scene; while none exists this returns null, and
			// the search is repeated on every access.
			if (_instance == null) _instance = FindObjectOfType(typeof(LocalizedFonts)) as LocalizedFonts;
			return _instance;
		}
	}


	void Awake()
	{		  
		XmlSerializer serializer = new XmlSerializer(typeof(FontsXD));
		fontsXD = serializer.Deserialize(new StringReader(xmlFile.ToString())) as FontsXD;

		foreach(FontXD fxd in fontsXD.FontXD)
		{
			Debug.Log("hello " + fxd.Name);

			foreach(LocalizationXD lxd in fxd.LocalizationXD)
			{
				LoadTextMeshProFont(lxd.FontName);
				Debug.Log("hello " + lxd.FontName);
			}
		}
	}

	void LoadTextMeshProFont(string fontName)
	{
		// Names already in fonts are skipped, so a font listed under several languages is loaded
		// once; a name that Resources cannot resolve is left out, and GetFont later returns null
		// for it.
		bool fontIsAlreadyAdded = false;
		// check if font is already added
		foreach(TMP_FontAsset font in fonts)
		{
			if(font.name == fontName)
			{	
				fontIsAlreadyAdded = true;
				break;
			}
		}
		// if not, add font
		if(!fontIsAlreadyAdded)
		{
			TMP_FontAsset asset = Resources.Load(fontName, typeof(TMP_FontAsset)) as TMP_FontAsset;
			if(asset != null)
				fonts.Add(asset);
		}
	}

	public TMP_FontAsset GetFont(string fontName)
	{
		TMP_FontAsset TMPFont;
		int i;

		for(i=0; i<fonts.Count; i++)
		{
			TMPFont = fonts[i];
			if(TMPFont.name == fontName)
			{
				return TMPFont;
			}
		}

		return null;
	}

	public string GetFontName(string DefaultFontName, string LanguageCode)
	{
		foreach(FontXD fxd in fontsXD.FontXD)
		{
			if(fxd.Name == DefaultFontName)
			{
				foreach(LocalizationXD lxd in fxd.LocalizationXD)
				{
					if(lxd.LanguageCode == LanguageCode)
					{
						return lxd.FontName;
					}
				}
			}
		}
		return null;
	}
}


#region XML Serializable Classes

[XmlRoot("LocalizationXD")]
public class LocalizationXD
{
	[XmlAttribute("languageCode")]
	public string LanguageCode { get; set; }

	[XmlAttribute("fontName")]
	public string FontName { get; set; }

}

[XmlRoot("FontXD")]
public class FontXD
{
	[XmlElement("LocalizationXD")]
	public List<LocalizationXD> LocalizationXD { get; set; }

	[XmlAttribute("name")]
	public string Name { get; set; }
}

[XmlRoot("FontsXD")]
public class FontsXD
{
	[XmlElement("FontXD")]
	public List<FontXD> FontXD { get; set; }
}


#endregion
