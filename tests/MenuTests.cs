/*
 * Checks the splash and main menu scenes: the splash fade and its hand-off to the menu, and the
 * Play click that swaps the banners, asks for an ad and loads the level. It also checks that a
 * click beside Play does nothing, that resume refetches the ad and that Escape quits. Each test
 * starts its scene with Game.Start and searches the returned log.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void SplashFadesTheBlackQuadThenLoadsTheMenu () {
		var log = Game.Start("splash");
		Loop.Run(3);
		Assert.InRange(GameObject.Find("GOQuadBlack").renderer.material.color.a, 0.44f, 0.47f);
		Assert.InRange(GameObject.Find("earth").transform.position.y, -8f, -6.5f);
		Assert.Null(GameObject.Find("PleaseWaitLoading"));
		Assert.True(Game.RunUntil(() => Loop.scene == "mainMenu", 3));
		// The menu has only just loaded, so at most one frame has run in it.
		Assert.InRange(Loop.frames, 0, 1);
		Assert.Contains("Loaded level mainMenu", log.ToString());
	}

	[Fact]
	public void PlaySwitchesTheBannersAsksForAnAdAndLoadsTheLevelASecondLater () {
		var log = Game.Start("mainMenu");
		Loop.Run(0.5f);
		Assert.NotNull(GameObject.Find("BannerAchievements"));
		Assert.Null(GameObject.Find("BannerHint"));
		Loop.Click(640, 360);
		Loop.Frame();
		Assert.Null(GameObject.Find("BannerPlay"));
		Assert.Null(GameObject.Find("BannerAchievements"));
		Assert.Null(GameObject.Find("BannerLeaderboards"));
		Assert.NotNull(GameObject.Find("BannerHint"));
		Assert.NotNull(GameObject.Find("BannerPleaseWaitLoading"));
		Assert.Equal("menuSound", Game.Script<mainMenu>().audio.played.name);
		Assert.Contains("ShowInterstitial asked", log.ToString());
		// The level loads one second after the click: 58 frames later the menu is still loaded,
		// and two more frames bring in the level.
		Loop.Run(58 / 60f);
		Assert.Equal("mainMenu", Loop.scene);
		Loop.Run(2 / 60f);
		Assert.Equal("HauntedMineAdventure.1.0", Loop.scene);
	}

	[Fact]
	public void AClickBesidePlayDoesNothingResumeRefetchesAndEscapeQuits () {
		var log = Game.Start("mainMenu");
		Loop.Run(0.5f);
		Loop.Click(100, 100);
		Loop.Run(2);
		Assert.Equal("mainMenu", Loop.scene);
		Assert.NotNull(GameObject.Find("BannerPlay"));
		Assert.DoesNotContain("ShowInterstitial", log.ToString());
		// Resuming asks for the ad to be refetched, and holding Escape sets Loop.quit.
		Loop.Send("OnResume");
		Assert.Contains("refetchInterstitial asked", log.ToString());
		Loop.Hold(KeyCode.Escape);
		Loop.Frame();
		Assert.True(Loop.quit);
	}
}
