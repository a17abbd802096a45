/*
 * Parses xmlFile's text into data during Awake with XmlSerializer, so readers such as
 * GlobalMenu.ChangeLevel, which counts Levels[0].Level, see the data only after this object has
 * woken. The nested classes mirror the XML: repeated Levels elements, each holding repeated Level
 * elements whose settings are attributes, and a Config element with the ad settings.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The levels and the ad settings, read from xmlFile.
/// </summary>
public class XMLData : MonoBehaviour
{
	public TextAsset xmlFile;
	public Data data;

	void Awake()
	{
		XmlSerializer serializer = new XmlSerializer(typeof(Data));
		data = serializer.Deserialize(new StringReader(xmlFile.ToString())) as Data;
	}

	[XmlRoot("Data")]
	public class Data
	{
		/// <summary>
		/// XmlElement on a list maps each Levels element directly under Data to one item, with no
		/// wrapper element. LevelList.Level works the same way.
		/// </summary>
		[XmlElement("Levels")]
		public List<LevelList> Levels;
		public ConfigData Config;
	}

	public class LevelList
	{
		[XmlElement("Level")]
		public List<Level> Level;
	}

	/// <summary>
	/// Radius, BrickLength and BrickWidth hold one number or a "min-max" range.
	/// </summary>
	public class Level
	{
		[XmlAttribute] public int BrickAmount;
		[XmlAttribute] public string Radius;
		[XmlAttribute] public string BrickLength;
		[XmlAttribute] public string BrickWidth;
		[XmlAttribute] public bool Toggles;
		[XmlAttribute] public bool Disappears;
		[XmlAttribute] public float LightOutTime;
		[XmlAttribute] public float ReappearTime;
		[XmlAttribute] public float Gravity;
		[XmlAttribute] public float BallYPos;
		[XmlAttribute] public float BallSize;
	}

	public class ConfigData
	{
		public AdMobConfig AdMob;
		public UnityAdsConfig UnityAds;
	}

	public class AdMobConfig
	{
		[XmlAttribute] public bool ForceTest;
	}

	public class UnityAdsConfig
	{
		[XmlAttribute] public int Frequency;
		[XmlAttribute] public bool WifiOnly;
	}
}
