/*
 * Checks the smaller level scripts after the level loads: the spinning bonus, the random monster
 * growls, the second camera, the generated tunnel tube, the lantern's attenuation lookup texture
 * and the tutorial scene. Each test moves time on through Loop and reads the scripts' fields. The
 * tutorial test loads the tutorial scene after one frame of the level.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScenesTests {
	[Fact]
	public void TheBonusTurnsEveryFrame () {
		Game.Start("HauntedMineAdventure.1.0");
		Loop.Frame();
		Transform bonus = GameObject.Find("Bonus").transform;
		for (int i = 0; i < 3; i++) {
			Quaternion before = bonus.rotation;
			Loop.Frame();
			Assert.NotEqual(before.eulerAngles, bonus.rotation.eulerAngles);
		}
	}

	[Fact]
	public void GrowlsComeEveryThreeToTenSecondsNeverTheSameClipTwiceInARow () {
		Game.Start("HauntedMineAdventure.1.0");
		Loop.Frame();
		monsterGrowls growls = Game.Script<monsterGrowls>();
		var times = new List<float>();
		var clips = new List<AudioClip>();
		// A rise in lastTime between frames counts as one growl, and its clip must be the one that
		// lastGrowl indexes.
		float left = growls.lastTime;
		for (int frame = 0; frame < 60 * 60; frame++) {
			Loop.Frame();
			if (growls.lastTime > left) {
				times.Add(Loop.time);
				clips.Add(growls.audio.played);
				Assert.Same(growls.monstersGrowls[growls.lastGrowl], growls.audio.played);
			}
			left = growls.lastTime;
		}
		// Over 3600 frames there must be 6 to 20 growls, spaced 3 to 10 s apart plus about a frame
		// of slack, and the same clip never plays twice in a row.
		Assert.InRange(times.Count, 6, 20);
		for (int i = 1; i < times.Count; i++) {
			Assert.InRange(times[i] - times[i - 1], 3, 10.02f);
			Assert.NotSame(clips[i - 1], clips[i]);
		}
	}

	[Fact]
	public void TheSecondCameraFollowsTheKartAndLooksAtIt () {
		Game.Start("HauntedMineAdventure.1.0");
		Transform camera = GameObject.Find("Camera2").transform, kart = GameObject.Find("Kart").transform;
		Loop.Frame();
		// The camera moves toward the point 6 above and 8 behind the kart, so its gap to that
		// point must shrink over 3 s.
		float gap = Vector3.Distance(camera.position, kart.position + new Vector3(0, 6, -8));
		Loop.Run(3);
		Assert.True(Vector3.Distance(camera.position, kart.position + new Vector3(0, 6, -8)) < gap);
		Assert.True(camera.position.z > -7);
		Vector3 forward = camera.rotation * new Vector3(0, 0, 1), toKart = kart.position - camera.position;
		// The dot product of the unit forward vector with the direction to the kart, divided by
		// that direction's length, is 1 when the camera looks straight at the kart.
		Assert.Equal(1, (forward.x * toKart.x + forward.y * toKart.y + forward.z * toKart.z) / toKart.magnitude, 3);
		Assert.NotSame(Camera.main, camera.GetComponent<Camera>());
	}

	[Fact]
	public void TheTunnelBuildsATubeToItsTargetAndTakesTheTargetUnderIt () {
		Game.Start("HauntedMineAdventure.1.0");
		Loop.Frame();
		var tube = GameObject.Find("myTunnelGenerated").GetComponent<TubeRenderer>();
		myTunnelScript tunnel = Game.Script<myTunnelScript>();
		// The tube has 20 vertices and 8 cross segments, and both textures tile 22 times along its
		// length.
		Assert.Equal(20, tube.vertices.Length);
		Assert.Equal(8, tube.crossSegments);
		Assert.Same(tunnel.material, tube.material);
		Assert.Equal(22, tube.material.scales["_MainTex"].y);
		Assert.Equal(22, tube.material.scales["_BumpMap"].y);
		// The segments run from z 28 to 48 in 19 equal steps, so segment 1 is at 28 + 20/19 and
		// segment 19 at 48, and the tube's vertex points match them.
		Assert.Equal(new Vector3(0, 0, 28 + 20 / 19f), tunnel.segmentPos[1]);
		Assert.Equal(new Vector3(0, 0, 48), tunnel.segmentPos[19]);
		Assert.Equal(tunnel.segmentPos[1], tube.vertices[1].point);
		Assert.Equal(tunnel.segmentPos[19], tube.vertices[19].point);
		Assert.Same(tunnel.transform, tunnel.target.parent);
	}

	[Fact]
	public void TheAttenuationBuildsItsLookupTextureOnTheSharedMaterial () {
		Game.Start("HauntedMineAdventure.1.0");
		Loop.Run(2 / 60f);
		var texture = (Texture2D)GameObject.Find("Lantern").renderer.sharedMaterial.GetTexture("_LookupTexture");
		Assert.Equal(16, texture.width);
		Assert.Equal(16, texture.height);
		Assert.Equal(FilterMode.Bilinear, texture.filterMode);
		Assert.Equal(TextureWrapMode.Clamp, texture.wrapMode);
		// Alpha in row 5 falls off as a square: texel x samples at (x + 0.5) / 16, so x = 0 gives
		// (31/32)² ≈ 0.938 and x = 15 gives (1/32)² ≈ 0.001.
		for (int x = 0; x < 16; x++) Assert.Equal((1 - (x + 0.5f) / 16) * (1 - (x + 0.5f) / 16), texture.pixels[5 * 16 + x].a, 5);
	}

	[Fact]
	public void TheTutorialRidesTheStraightStartJumpsAndAMonsterBitesAndHits () {
		Game.Start("HauntedMineAdventure.1.0");
		Loop.Frame();
		Game.Start("tutorial");
		genRailsTuto g = Game.Script<genRailsTuto>();
		playerTuto p = Game.Script<playerTuto>();
		Loop.Frame();
		// The tutorial starts on straight rails, with the kart at z 28 and the Orc almost fully
		// transparent.
		Assert.All(g.listRailsGenerated, r => Assert.Equal("RailStraight(Clone)", r.name));
		Assert.InRange(g.Kart.transform.position.z, 28, 28.1f);
		Assert.InRange(GameObject.Find("Orc").GetComponentsInChildren<Renderer>()[0].material.color.a, 0, 0.1f);
		GameObject head = g.listRailsGenerated[0];
		Loop.Run(2);
		Assert.NotSame(head, g.listRailsGenerated[0]);
		// After 2 s the head rail has moved on and the kart is at z 36, which is 8 units in 2 s,
		// or 4 units a second.
		Assert.Equal(36, g.Kart.transform.position.z, 0);
		Loop.Click(640, 360);
		Loop.Run(0.2f);
		Assert.Equal(STATUSPLAYERTUTO.BOUNCING, playerTuto._statusPlayer);
		// A tutorial jump uses the minimum jump duration; the Orc then chomps fully visible, and
		// it must hit within 4 s, near z 47 to 48.
		Assert.Equal(p.jumpAltitudeDurationRefMin, p.jumpAltitudeDuration);
		Assert.True(p.transform.localPosition.y > 1);
		var orc = GameObject.Find("Orc");
		Assert.Equal("orc_chomp", orc.GetComponent<Animation>().playing);
		Assert.Equal(1, orc.GetComponentsInChildren<Renderer>()[0].material.color.a);
		Assert.Null(GameObject.Find("particleHit(Clone)"));
		Assert.True(Game.RunUntil(() => p.playerAnimCtrl.trigger == "TriggerHit", 4));
		Assert.InRange(g.Kart.transform.position.z, 46.9f, 48);
		Assert.NotNull(GameObject.Find("particleHit(Clone)"));
		Assert.Equal("slap", p.audio.played.name);
	}
}
