/*
 * With Sakuya chosen, the first Z walks her mini figure to area 1, near (27, 60), in about 4.2 s.
 * The second Z loads stage 1-1.
 */
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
	[Fact]
	public void TheFirstZWalksTheHeroineToTheAreaAndTheSecondLoadsItsFirstStage()
	{
		Common.setCurrentCharacter(Common.SAKUYA);
		StartAt("Map0-1");
		Runner.Press(KeyCode.Z);
		Runner.Wait(4.2f);
		Assert.True(Runner.Shows("obje_area1"));
		Assert.True(Runner.Shows("sakuya_odoroki"));
		Vector3 at = GameObject.Find("char_mini_sakuya").transform.position;
		Assert.InRange(at.x, 26, 28);
		Assert.InRange(at.y, 59, 61);

		Runner.Press(KeyCode.Z);
		WaitFor("1-1", 3);
	}
}
