/*
 * Checks the menu buttons, sound settings, social sign-in, store and Facebook sharing, and
 * localized texts. Each test drives a World with commands and matches substrings of the output Run
 * returns, which holds only what those commands printed. It also checks save data and scene
 * objects.
 */
using System.IO;
using Facebook.Unity;
using SimpleFramework;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TheSoundToggleMutesTheMixerAndIsSaved()
	{
		using var world = new World();
		world.Run("tap SoundToggle");
		Assert.False(World.Data.settings.soundMaster);
		// The toggle sets the mixer's VolumeMaster to -80, swaps the SoundOn icon for SoundOff and
		// persists across Restart; GameObject.Find returns null for the inactive icon.
		Assert.True(World.Find<SoundEngine>().masterMixer.GetFloat("VolumeMaster", out float volume) && volume == -80f);
		Assert.True(World.Named("SoundOff").activeSelf);
		Assert.Null(World.Named("SoundOn"));
		world.Restart();
		Assert.False(World.Data.settings.soundMaster);
		world.Run("tap SoundToggle");
		Assert.True(World.Named("SoundOn").activeSelf);
	}

	[Fact]
	public void StoppedMusicStaysStoppedUntilPlayedAgainAndNoClipFadesItOut()
	{
		using var world = new World();
		SoundEngine sound = World.Find<SoundEngine>();
		AudioSource[] sources = sound.GetComponentsInChildren<AudioSource>();
		sound.StopBGM();
		sound.VolumeBGM = 0.5f;
		// Changing the music volume after StopBGM restarts neither source 1 nor source 2.
		Assert.False(sources[1].isPlaying || sources[2].isPlaying);

		sound.PlayBGM(Sounds.Instance.BGM[0]);
		world.Run("wait 1");
		Assert.True(sound.IsPlayingBGM && sources[2].isPlaying && sources[2].clip == Sounds.Instance.BGM[0]);
		// Calling PlayBGM with no clip stops the playing source within a second.
		sound.PlayBGM();
		world.Run("wait 1");
		Assert.False(sources[2].isPlaying);
	}

	[Fact]
	public void SignInLeaderboardAchievementsAndScoreReportFollowTheAnswer()
	{
		using var world = new World(signInAccepted: false);
		Assert.False(World.Data.game.socialPlatformAccepted);
		string declined = world.Run("tap WorldRanking", "tap Achievements", "tap GameCenter");
		// Counting the declined lines shows each of the three buttons asks for sign-in again, and
		// none opens a leaderboard or achievements.
		Assert.Equal(3, declined.Split("Social: sign-in declined").Length - 1);
		Assert.DoesNotContain("leaderboard", declined);
		Assert.DoesNotContain("achievements shown", declined);
		world.Run("tap Play", "wait 1");
		world.HitAll();
		world.Run("wait 3");
		// The score from the clear stays unreported while sign-in is declined.
		Assert.False(World.Data.player.highscoreIsReported);

		// The log length before Restart marks where the new boot's output starts, so only that
		// output is checked for a sign-in prompt.
		int restart = world.Log.ToString().Length;
		world.Restart();
		Assert.DoesNotContain("Social: sign-in", world.Log.ToString().Substring(restart));

		string accepted = world.Run("tap WorldRanking", "tap Achievements");
		Assert.Contains("PlayGames: leaderboard YOUR_LEADERBOARD_ID shown", accepted);
		Assert.Contains("Social: achievements shown", accepted);
		Assert.True(World.Data.game.socialPlatformAccepted);
		// After sign-in succeeds, the earlier unreported highscore is reported.
		Assert.True(World.Data.player.highscoreIsReported);
	}

	[Fact]
	public void RateAndShareSheetOpenTheStoreLink()
	{
		using var world = new World();
		Assert.Contains("OpenURL market://details?id=com.example.ringgame", world.Run("tap Rate"));
		Assert.Contains("Share sheet: \"A Light Bounce\" https://play.google.com/store/apps/details?id=com.example.ringgame", world.Run("tap Share"));
	}

	[Fact]
	public void FacebookShareCarriesTheLocalizedScoreAndTheInviteTheAppLink()
	{
		using var world = new World();
		Assert.True(FB.IsInitialized);
		world.Run("tap Play", "wait 1");
		world.HitAll();
		world.Run("wait 5");
		// Five seconds after a clear the time scale is 0.5, and sharing sets it back to 1; the
		// shared text carries the saved highscore.
		Assert.Equal(0.5f, Time.timeScale);
		string share = world.Run("tap ShareOnFacebook");
		Assert.Contains("Facebook: share https://example.com/ringgame/applink \"Turn the ring, light the bricks\" \"I scored "
			+ World.Data.player.highscore + " points. Can you beat that?\" https://example.com/ringgame/icon.png", share);
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("Facebook: app invite https://example.com/ringgame/applink https://example.com/ringgame/preview.png", world.Run("tap AppInviteFacebook"));
	}

	[Fact]
	public void TheFacebookExampleMenusAnswerEachButton()
	{
		using var world = new World("FacebookExample");
		Assert.Contains("Result: {\"access_token\":\"refreshed\"}", world.Run("click Refresh Access Token"));
		Assert.Contains("Facebook: app event fb_mobile_achievement_unlocked", world.Run("click Log FB App Event"));
		Assert.Contains("Result: {\"url\":\"\"}", world.Run("click Get App Link"));
		Assert.Contains("Result: {\"deferred\":false}", world.Run("click Fetch Deferred App Link"));
		// The example scene's menu has no Share button shown, so clicking it reports that.
		Assert.Contains("no button 'Share' is shown", world.Run("click Share"));
	}

	[Fact]
	public void TheSystemLanguageSetsTheTextsAndTheirFont()
	{
		using (var world = new World(language: "ja-JP"))
		{
			// Under Japanese the texts are translated and drawn with the Japanese font, shown in
			// brackets after each text.
			Assert.Contains("LevelLabel: レベル [NotoSansJP SDF]", world.Run("show"));
			world.Run("tap Play", "wait 1");
			Assert.Contains("TutorialText: ドラッグしてリングを回そう [NotoSansJP SDF]", world.Run("show"));
			// GetFontName maps a font only for a known font and language pair, returning null
			// otherwise.
			Assert.Equal("NotoSansJP SDF", LocalizedFonts.Instance.GetFontName("LiberationSans SDF", "ja"));
			Assert.Null(LocalizedFonts.Instance.GetFontName("LiberationSans SDF", "de"));
			Assert.Null(LocalizedFonts.Instance.GetFontName("Arial", "ja"));
			Assert.Null(LocalizedFonts.Instance.GetFont("Arial"));
		}
		// German has no translation here, so English text and the default font are shown.
		using (var world = new World(language: "de-DE"))
			Assert.Contains("LevelLabel: LEVEL [LiberationSans SDF]", world.Run("show"));
	}
}
