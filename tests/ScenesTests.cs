using UnityEngine;
using Xunit;

public class ScenesTests {
	[Fact]
	public void TheBonusTurnsEveryFrame () {
		Game.Start("HauntedMineAdventure.1.0");
		Loop.Frame();
		Transform bonus = Game.Find("Bonus").transform;
		for (int i = 0; i < 3; i++) {
			Quaternion before = bonus.rotation;
			Loop.Frame();
			Assert.NotEqual(before.eulerAngles, bonus.rotation.eulerAngles);
		}
	}
}
