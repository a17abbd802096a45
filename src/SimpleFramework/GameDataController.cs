/*
 * Loads GameData from gamedata.xml in the persistent data path during Awake, or starts an empty
 * one when the file is absent, and keeps its object across scene loads. Start then reports which
 * of the two happened as a game event, so the file check in Awake has to come first. Save
 * serializes the whole object back as XML, replacing the file. Instance returns the scene's
 * component, or creates one when none exists.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace SimpleFramework
{
	/// <summary>
	/// Holds the saved game data, read in Awake; the event it raises in Start is what starts the game.
	/// </summary>
	public class GameDataController : MonoBehaviour
	{
		private static GameDataController instance;
		public static GameDataController Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType(typeof(GameDataController)) as GameDataController;
				}
				if (instance == null)
				{
					GameObject go = new GameObject("GameDataController");
					instance = go.AddComponent<GameDataController>();
				}
				return instance;
			}
		}

		public GameData gameData;
		private bool gameDataFound;

		private string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "gamedata.xml"); }
		}

		void Awake()
		{
			DontDestroyOnLoad(gameObject);

			gameDataFound = File.Exists(FilePath);
			if (gameDataFound)
			{
				using (StreamReader reader = new StreamReader(FilePath))
					gameData = new XmlSerializer(typeof(GameData)).Deserialize(reader) as GameData;
			}
			else
			{
				gameData = new GameData();
			}
		}

		void Start()
		{
			Game.Controller.GameEvent = gameDataFound ? GameEvent.GAMEDATA_LOADED : GameEvent.GAMEDATA_NOT_FOUND;
		}

		public void Save(bool writeToDisk)
		{
			using (StreamWriter writer = new StreamWriter(FilePath))
				new XmlSerializer(typeof(GameData)).Serialize(writer, gameData);
		}
	}
}
