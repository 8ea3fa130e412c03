/*
 * Checks score and item rules on CommonControl alone, with no scene loaded.
 */
using Xunit;

public class RulesTests : GameTest
{
	[Theory]
	[InlineData(999999, 1, 4)]
	[InlineData(1999999, 1, 4)]
	[InlineData(3999999, 1, 4)]
	[InlineData(15999999, 1, 4)]
	[InlineData(4000000, 3999999, 3)]
	[InlineData(0, 9000000, 4)]
	public void AnExtraLifeComesAtTheScoreMarksAtMostOncePerCall(int before, int plus, int lives)
	{
		// The first four sums, 1000000, 2000000, 4000000 and 16000000, each gain one life, while
		// 7999999 gains none. 0 plus 9000000 passes more than one of those marks yet gains only
		// one.
		CommonControl.setScore(before);
		CommonControl.scorePlus(plus);
		Assert.Equal(lives, CommonControl.getLife());
		Assert.Equal(before + plus, CommonControl.getScore());
	}

	[Fact]
	public void PowerStaysWithinOneToThreeAndBombsNeverGoBelowZero()
	{
		for (int i = 0; i < 5; i++) CommonControl.powerIncrement();
		Assert.Equal(3, CommonControl.getPower());
		for (int i = 0; i < 5; i++) CommonControl.powerDecrement();
		Assert.Equal(1, CommonControl.getPower());
		for (int i = 0; i < 3; i++) CommonControl.bombDecrement();
		Assert.Equal(0, CommonControl.getBomb());
	}
}
