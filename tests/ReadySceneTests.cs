/*
 * Checks the screen shown before a level. ReadyScene fills its lives, level, score and coin labels
 * from a fresh game's GameContex, and its buttons and the Escape key load the other scenes.
 * SetScore puts a prefix before the score that changes with its number of digits.
 */
using UnityEngine;
using Xunit;
using static Play;

public class ReadySceneTests
{
	[Fact]
	public void ShowsTheRunAndItsButtonsLoadTheScenes()
	{
		Load(Ready);
		ReadyScene ready = Find<ReadyScene>();
		// Each label is a hidden prefix followed by the fresh game's value: 6 lives, level 1,
		// score 0 and 0 coins.
		Assert.Equal(Hidden("FkE=") + 6, ready.numLifeCenter.text);
		Assert.Equal(Hidden("X0w=") + 1, ready.numLevelCenter.text);
		Assert.Equal(Hidden("X0w=") + 1, ready.numLevelTop.text);
		Assert.Equal(Hidden("XlFdU1g=") + 0, ready.numScoreTop.text);
		Assert.Equal(Hidden("FkFd") + 0, ready.numCoinTop.text);

		Do("click ReadyScene ButtonPlay");
		Assert.Equal(Game, Application.loadedLevelName);
		Load(Ready);
		Do("click ReadyScene ButtonBack");
		Assert.Equal(Menu, Application.loadedLevelName);
		Load(Ready);
		Do("key Escape");
		Assert.Equal(Menu, Application.loadedLevelName);
	}

	/// <summary>
	/// Six scores from 1 to 6 digits, each with the prefix expected before it.
	/// </summary>
	[Theory]
	[InlineData(7, "XlFdU1g=")]
	[InlineData(70, "XlFdUw==")]
	[InlineData(700, "XlFd")]
	[InlineData(7000, "XlE=")]
	[InlineData(70000, "Xg==")]
	[InlineData(700000, "EA==")]
	public void ScorePrefixFollowsTheNumberOfDigits(int score, string prefix)
	{
		Load(Ready);
		ReadyScene ready = Find<ReadyScene>();
		ready.SetScore(score);
		Assert.Equal(Hidden(prefix) + score, ready.numScoreTop.text);
	}
}
