using UnityEngine;

namespace SimpleFramework
{
	/// <summary>
	/// Framework state shared by every scene.
	/// </summary>
	public class GameModel : MonoBehaviour
	{
		public static int deviceNativeWidth;
		public static int deviceNativeHeight;
		public static bool userInputEnabled = true;
		public static bool isPaused = false;
	}
}
