// Stand-in for TextMesh Pro, the engine's text components: text, colour, font and font material.
using UnityEngine;

namespace TMPro
{
	public class TMP_FontAsset : Object { }

	public class TMP_Text : MonoBehaviour
	{
		public string text = string.Empty;
		public Color color = Color.white;
		public TMP_FontAsset font;
		Material material;

		/// <summary>Until one is set, the font's material copy, named as the engine names a copy.</summary>
		public Material fontMaterial
		{
			get { return material ?? (material = font == null ? null : new Material { name = font.name + " (Instance)" }); }
			set { material = value; }
		}
	}

	public class TextMeshProUGUI : TMP_Text { }

	public class TextMeshPro : TMP_Text { }
}
