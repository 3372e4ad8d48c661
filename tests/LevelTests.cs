/*
 * Drives the level scene through a simulated frame loop and checks rail generation, turns, bosses,
 * monsters, jumps, death and the end-of-run HUD. Every test loads the level with Game.Start, moves
 * time on with Loop.Frame, Loop.Run or Game.RunUntil, and then reads the game's own fields,
 * statics and PlayerPrefs. Statics such as genRails.survivalDist and player._statusPlayer are read
 * straight from the classes, so each test relies on Game.Start putting them back to their start
 * state. The private helpers find the rail generator, read a rail's turn flags and look for a
 * monster near the kart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests {
	const string Level = "HauntedMineAdventure.1.0";

	static genRails Rails () { return Game.Script<genRails>(); }

	static rail Flags (GameObject o) { return (rail)o.GetComponent("rail"); }

	/// <summary>
	/// Returns the first active, non-transparent monster within the given distance of the kart, or
	/// null. The m &amp;&amp; check skips objects that have no monsterLife. Transparent monsters
	/// are left out because a cleared monster turns transparent, as the jump test shows.
	/// </summary>
	static monsterLife Ahead (float distance) {
		Vector3 kart = Rails().Kart.transform.position;
		return Loop.objects.Where(o => o.active).Select(o => o.GetComponent<monsterLife>())
			.FirstOrDefault(m => m && !m.bTransparent && Vector3.Distance(m.transform.position, kart) < distance);
	}

	[Fact]
	public void TheKartFollowsTheRailsThatAreAddedAheadAndFadedOutBehind () {
		// The log returned by Game.Start gathers the game's text output, which later asserts
		// search.
		var log = Game.Start(Level);
		Loop.Frame();
		genRails g = Rails();
		// At start every rail is a straight piece, the kart sits on the End of rail 6, and the
		// second kart is about 4 units away.
		Assert.All(g.listRailsGenerated, r => Assert.Equal("RailStraight(Clone)", r.name));
		Assert.True(Game.Shows("GOOD LUCK!"));
		Assert.InRange(Vector3.Distance(g.Kart.transform.position, g.listRailsGenerated[6].transform.Find("End").position), 0, 0.1f);
		Assert.InRange(Vector3.Distance(g.Kart.transform.position, g.KartBehind.transform.position), 3.9f, 4.1f);
		// Keep the first and last rails so the shift of the list can be checked after a second of
		// riding.
		GameObject head = g.listRailsGenerated[0], last = g.listRailsGenerated[19];
		Loop.Run(1.1f);
		// After 1.1 s the list has moved by one place: the old head has left slot 0, the old last
		// rail is at 18, and the new rail 19 hangs two levels below it.
		Assert.NotSame(head, g.listRailsGenerated[0]);
		Assert.Same(last, g.listRailsGenerated[18]);
		Assert.Same(last, g.listRailsGenerated[19].transform.parent.parent.gameObject);
		// The dropped head still exists just after leaving the list and is gone within another
		// second.
		Assert.True(head);
		Loop.Run(1);
		Assert.False(head);
		// After about 2.1 s the distance is 7.5 to 9 and the rail sound's pitch has risen to
		// between 1.03 and 1.04.
		Assert.InRange(genRails.survivalDist, 7.5f, 9);
		Assert.InRange(g.audio.pitch, 1.03f, 1.04f);
		Assert.True(Game.RunUntil(() => genRails.survivalDist > 50, 15));
		Loop.Frame();
		// Passing 50 logs yes!50., fires TriggerYes on the player and shows the next milestone
		// text.
		Assert.Contains("yes!50.", log.ToString());
		Assert.Equal("TriggerYes", Game.Script<player>().playerAnimCtrl.trigger);
		Assert.True(Game.Shows("100 meters"));
	}

	[Fact]
	public void NoTurnAppearsMoreThanThreeTimesOnTheTrack () {
		Game.Start(Level);
		genRails g = Rails();
		// Each flag records whether that turn was ever seen, so the test also proves that all four
		// directions appear.
		bool right = false, left = false, up = false, down = false;
		// For 3600 frames, checked one by one, no direction may be flagged on more than three
		// rails of the list at once.
		for (int frame = 0; frame < 60 * 60; frame++) {
			Loop.Frame();
			var flags = g.listRailsGenerated.Select(Flags).ToList();
			Assert.InRange(flags.Count(f => f.bRight), 0, 3);
			Assert.InRange(flags.Count(f => f.bLeft), 0, 3);
			Assert.InRange(flags.Count(f => f.bUp), 0, 3);
			Assert.InRange(flags.Count(f => f.bDown), 0, 3);
			right |= flags.Any(f => f.bRight);
			left |= flags.Any(f => f.bLeft);
			up |= flags.Any(f => f.bUp);
			down |= flags.Any(f => f.bDown);
		}
		Assert.True(right && left && up && down);
	}

	[Fact]
	public void ABossComesWithItsBannerRidesTheBossRailsAndBossTimeEnds () {
		Game.Start(Level);
		genRails g = Rails();
		// The first boss must appear within 60 s, and only after a distance of more than 150.
		Assert.True(Game.RunUntil(() => g.listBossToGenerate[0], 60));
		Assert.True(genRails.appearDist > 150);
		Assert.True(Game.Shows("Mr. Ghastly!"));
		// The boss starts on rail 19 and is parented to the End of rail 18, which is where rail 19
		// is attached.
		Assert.Equal(19, ((monsterLife)g.listBossToGenerate[0].GetComponent("monsterLife")).idRail);
		Assert.Same(g.listRailsGenerated[18].transform.Find("End"), g.listBossToGenerate[0].transform.parent);
		// Record each new last rail while boss time lasts; exactly three boss rails must come
		// before bBossTime clears.
		var added = new System.Collections.Generic.List<string> { g.listRailsGenerated[19].name };
		GameObject last = g.listRailsGenerated[19];
		Assert.True(Game.RunUntil(() => {
			if (g.listRailsGenerated[19] != last && g.bBossTime) added.Add((last = g.listRailsGenerated[19]).name);
			return !g.bBossTime;
		}, 10));
		Assert.Equal(new[] { "RailBoss(Clone)", "RailBoss(Clone)", "RailBoss(Clone)" }, added);
		// At the end the boss's rail count is 0, idBossToGenerate points at the next boss and
		// bBossAlreadyGenerated is reset.
		Assert.Equal(0, g.listBossNbRailsDuration[0]);
		Transform bossRail = g.listBossToGenerate[0].transform.parent.parent;
		// idRail stays one more than the index of the rail the boss hangs from, so it counts down
		// as the list shifts; at spawn that rail is 18, giving 19.
		Assert.Equal(System.Array.FindIndex(g.listRailsGenerated, r => r.transform == bossRail) + 1, ((monsterLife)g.listBossToGenerate[0].GetComponent("monsterLife")).idRail);
		Assert.Equal(1, g.idBossToGenerate);
		Assert.False(g.bBossAlreadyGenerated);
	}

	[Fact]
	public void AMonsterFadesInBitesAtRailEightAndCostsFearWhenItTouchesThePlayer () {
		Game.Start(Level);
		genRails g = Rails();
		player p = Game.Script<player>();
		Loop.Frame();
		// The first monster must come within 10 s, and it is spawned on rail 19.
		Assert.True(Game.RunUntil(() => g.listMonstersGenerated.Any(m => m), 10));
		var monster = (monsterLife)g.listMonstersGenerated.First(m => m).GetComponent("monsterLife");
		Assert.Equal(19, monster.idRail);
		Renderer body = monster.gameObject.GetComponentsInChildren<Renderer>()[0];
		// Half a second later its first renderer is half faded in, with alpha between 0.3 and 0.7.
		Loop.Run(0.5f);
		Assert.InRange(body.material.color.a, 0.3f, 0.7f);
		// At rail 8 the monster plays an animation, then it must be destroyed within 5 s, with the
		// hit trigger, the slap sound and a hit particle.
		Assert.True(Game.RunUntil(() => monster.idRail == 8, 15));
		Loop.Frame();
		Assert.NotNull(monster.animation.playing);
		Assert.True(Game.RunUntil(() => !monster, 5));
		Assert.Equal("TriggerHit", p.playerAnimCtrl.trigger);
		Assert.Equal("slap", p.audio.played.name);
		Assert.NotNull(GameObject.Find("particleHit(Clone)"));
		// The meter is in 410–500 right after the hit and in 390–410 two seconds later, so the
		// loss is not all applied in the same frame.
		Assert.InRange(p.finalTrouilloMeter, 410, 500);
		Loop.Run(2);
		Assert.InRange(p.finalTrouilloMeter, 390, 410);
	}

	[Fact]
	public void AJumpAtTheRightTimeClearsAMonsterThatThenGivesItsBonus () {
		Game.Start(Level);
		player p = Game.Script<player>();
		Loop.Frame();
		// Wait until the meter is below 420, then let it settle for 2 s before taking the
		// baseline.
		Assert.True(Game.RunUntil(() => p.finalTrouilloMeter < 420, 20));
		Loop.Run(2);
		float meter = p.finalTrouilloMeter;
		monsterLife next = null;
		// Pick the first visible monster within 3 units of the kart and click at once. The click
		// must turn it transparent within 2 s without changing the meter.
		Assert.True(Game.RunUntil(() => (next = Ahead(3)) != null, 20));
		Loop.Click(0, 0);
		Assert.True(Game.RunUntil(() => next.bTransparent, 2));
		Assert.Equal(meter, p.finalTrouilloMeter, 1);
		// Once the cleared monster is gone, the meter must rise by 50 to 55 over the next 2 s.
		Assert.True(Game.RunUntil(() => !next, 1.1f));
		Loop.Run(2);
		Assert.InRange(p.finalTrouilloMeter - meter, 50, 55);
	}

	[Fact]
	public void AClickJumpsAClickInTheAirJumpsAgainAndTheCameraFollows () {
		Game.Start(Level);
		player p = Game.Script<player>();
		Transform camera = Camera.main.transform;
		Loop.Run(0.5f);
		// A click at the screen centre starts a jump, with status BOUNCING, the jump trigger and
		// the jump sound.
		Loop.Click(640, 360);
		Loop.Frame();
		Assert.Equal(STATUSPLAYER.BOUNCING, player._statusPlayer);
		Assert.Equal("TriggerJump", p.playerAnimCtrl.trigger);
		Assert.Equal("jump", p.audio.played.name);
		Loop.Run(0.3f);
		float height = p.transform.localPosition.y;
		Assert.InRange(height, 1, 2.5f);
		// The camera rises with the player and widens its view: at height 2, camera y is 4.5 and
		// the field of view is 60 + 20 * 2 / 5 = 68.
		Assert.Equal(2.5f + height, camera.localPosition.y, 3);
		Assert.Equal(60 + 20 * height / 5, Camera.main.fieldOfView, 3);
		// A second click in the air gives DOUBLEBOUNDING, and by the next frame the player is
		// already lower than the sampled height.
		Loop.Click(640, 360);
		Loop.Frame();
		Assert.Equal(STATUSPLAYER.DOUBLEBOUNDING, player._statusPlayer);
		Loop.Frame();
		Assert.True(p.transform.localPosition.y < height);
		// On landing the status goes back to IDLE, and the player and camera return to their
		// resting heights of 0 and 2.5.
		Assert.True(Game.RunUntil(() => player._statusPlayer == STATUSPLAYER.IDLE, 2));
		Assert.Equal(0, p.transform.localPosition.y);
		Assert.Equal(2.5f, camera.localPosition.y);
	}

	[Fact]
	public void AtZeroFearThePlayerDiesOnLandingSavesTheRecordsReportsAndFades () {
		// SOLOMONBR is reset so that this run's distance must be written there too.
		PlayerPrefs.SetFloat("SOLOMONBR", 0);
		var log = Game.Start(Level);
		player p = Game.Script<player>();
		// By the time the hat renderer is off, the head without a hat is shown and the meter is
		// below 250.
		Assert.True(Game.RunUntil(() => !p.headHat.renderer.enabled, 60));
		Assert.True(p.headNoHat.renderer.enabled);
		Assert.True(p.finalTrouilloMeter < 250);
		Assert.True(Game.RunUntil(() => player._bDying, 30));
		// Even with a click after _bDying is set, the next frame shows DEAD and the death trigger.
		Loop.Click(0, 0);
		Loop.Frame();
		Assert.Equal(STATUSPLAYER.DEAD, player._statusPlayer);
		Assert.Equal("TriggerDeath", p.playerAnimCtrl.trigger);
		float distance = genRails.survivalDist;
		// The distance is written to SOLOMONLR and SOLOMONBR and reported to Social; the
		// leaderboard gets it cast to long, and the failed submission is logged.
		Assert.Equal(distance, PlayerPrefs.GetFloat("SOLOMONLR"), 0);
		Assert.Equal(distance, PlayerPrefs.GetFloat("SOLOMONBR"), 0);
		Assert.Contains("Social: ReportProgress ACHIEVEMENT_ID_100_METERS 100", log.ToString());
		Assert.Contains("Social: ReportScore " + (long)distance + " to LEADERBOARD_ID_HALL_OF_FAME", log.ToString());
		Assert.Contains("Failed to submit score", log.ToString());
		// The game-over fade is about half done after 1.5 s and full by 3.1 s, while the rail
		// sound is off and the distance stays frozen.
		Loop.Run(1.5f);
		Assert.InRange(player._percentGameOver, 0.45f, 0.55f);
		Assert.False(Rails().audio.enabled);
		Assert.Equal(distance, genRails.survivalDist);
		Loop.Run(1.6f);
		Assert.Equal(1, player._percentGameOver);
	}

	[Fact]
	public void AfterDeathTheHudCentresTheDistanceAndRetryAndMainMenuWorkOnceTheFadeIsFull () {
		PlayerPrefs.SetFloat("SOLOMONBR", 0);
		var log = Game.Start(Level);
		Loop.Run(0.1f);
		// Shortly after start the HUD shows the labels 50, 1.0 and BR, seven buttons with an empty
		// label, and the distance panel at a y above 500.
		Assert.True(Game.Button("50") && Game.Button("1.0") && Game.Button("BR"));
		Assert.Equal(7, Loop.buttons.Count(b => b.Key == ""));
		Assert.Contains(Loop.buttons, b => b.Key == "Distance\n0 m" && b.Value.y > 500);
		Assert.True(Game.RunUntil(() => player._statusPlayer == STATUSPLAYER.DEAD, 60));
		float best = genRails.survivalDist;
		Loop.Run(1);
		// Retry is shown after death, but a click at (640, 180) before the fade is full leaves the
		// level loaded.
		Assert.True(Game.Button("Retry"));
		Loop.Click(640, 180);
		Loop.Run(0.5f);
		Assert.Equal(Level, Loop.scene);
		Assert.True(Game.RunUntil(() => player._percentGameOver == 1, 3));
		Loop.Frame();
		// Once the fade is full the distance panel moves to x 462 and shows the first run's
		// distance in whole metres.
		Rect panel = Loop.buttons.First(b => b.Key.StartsWith("Distance")).Value;
		Assert.Equal(462, panel.x, 0);
		Assert.Equal("Distance\n" + best.ToString("f0") + " m", Loop.buttons.First(b => b.Key.StartsWith("Distance")).Key);
		// Now the same click asks for an ad and reloads the level, so Loop.frames is back to 0.
		Loop.Click(640, 180);
		Loop.Frame();
		Assert.Contains("ShowInterstitial asked", log.ToString());
		Assert.Equal(0, Loop.frames);
		Loop.Frame();
		// With the first run's distance stored, the next target is 1.2 times that distance; for
		// example, 300 m gives 360.
		Assert.Equal(1.2f * best, genRails.survivalDistMax, 1);
		Assert.True(Game.RunUntil(() => player._statusPlayer == STATUSPLAYER.DEAD && player._percentGameOver == 1, 60));
		Loop.Frame();
		// After the second death, a click at (640, 310) opens the main menu.
		Loop.Click(640, 310);
		Loop.Frame();
		Assert.Equal("mainMenu", Loop.scene);
	}

	[Fact]
	public void TheTargetIsFiveHundredWithoutABestAndTheDistanceTurnsToKilometresAtOneThousand () {
		PlayerPrefs.SetFloat("SOLOMONBR", 0);
		Game.Start(Level);
		Loop.Frame();
		// With SOLOMONBR at 0 the target is 500, and it is also written to SOLOMONWR.
		Assert.Equal(500, genRails.survivalDistMax);
		Assert.Equal(500, PlayerPrefs.GetFloat("SOLOMONWR"));
		Loop.Frame();
		Assert.True(Game.Button("Distance\n0 m"));
		// Setting the static distance directly checks the formatting: below 1000 it shows whole
		// metres, and 1500 shows as 1.500 km.
		genRails.survivalDist = 999;
		Loop.Frame();
		Assert.True(Game.Button("Distance\n999 m"));
		genRails.survivalDist = 1500;
		Loop.Frame();
		Assert.True(Game.Button("Distance\n1.500 km"));
		// Once the distance passes the target, the target is pushed past it: 1500 gives 1501.
		Assert.Equal(1501, genRails.survivalDistMax, 0);
	}
}
