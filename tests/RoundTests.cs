/*
 * Checks that starting a round from the menu spawns the first player and the game UI, starts the
 * enemy timer, picks a colour style from 1 to 13, plays the start sounds and removes the title.
 */
using UnityEngine;
using Xunit;

public class RoundTests : World
{
	[Fact]
	public void StartRoundFromMenu()
	{
		Menu();
		Assert.NotNull(Find("Title Random(Clone)"));
		PlayerControl player = Round();
		Assert.Equal("Player01(Clone)", player.name);
		Assert.NotNull(Find("/UI Root/UI Game(Clone)/Score"));
		Assert.True(GameControl.enemyTimer > 0);
		Assert.InRange(GameControl.colorStyle, 1, 13);
		Assert.Contains("startgame", Host.sounds);
		Assert.Contains("music game", Host.sounds);
		Assert.Null(Find("Title Random(Clone)"));
		// The start button lost its collider with the first click.
		Assert.False(UICamera.Click(Find("/UI Root/Start")));
	}
}
