/*
 * Serializable holders, mostly empty. The settings class defaults both volumes to 1 and
 * soundMaster to true.
 */
using System;

namespace SimpleFramework
{
	[Serializable]
	public class SimpleFrameworkGameData
	{
	}

	[Serializable]
	public class SimpleFrameworkGameDataSettings
	{
		public float volumeBGM = 1f;
		public float volumeSFX = 1f;
		public bool soundMaster = true;
	}

	[Serializable]
	public class SimpleFramworkGameDataGame
	{
	}

	[Serializable]
	public class AchievementSimpleData
	{
	}
}
