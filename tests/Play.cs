/*
 * Helpers the test classes reach through using static. Load gives each test a fresh engine and the
 * opening GameContex values. The rest look up the hero and other components in the current scene,
 * read its animation clip and capture console output.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scenes on a fresh engine and a new game, and drives them with its commands.
/// </summary>
static class Play
{
	/// <summary>
	/// The scene names are kept encoded and decoded through EncryptManager once, when Play is first
	/// used; Hidden decodes test strings the same way.
	/// </summary>
	public static readonly string Menu = EncryptManager.getInstance().decode("Jg4ABg==");
	public static readonly string Ready = EncryptManager.getInstance().decode("PAQMBxE=");
	public static readonly string Game = EncryptManager.getInstance().decode("IwAEDQ==");

	public static void Load(string scene)
	{
		// GameContex values are static and the tests change them, so each Load sets them back to 6
		// lives, level 1, next level 2, no score or coins and no powers.
		Engine.Reset();
		GameContex.numLifes = 6;
		GameContex.curLevel = 1;
		GameContex.nextLevel = 2;
		GameContex.numScore = GameContex.numCoin = 0;
		GameContex.isSupperMario = GameContex.isShooting = GameContex.isShield = false;
		Program.Start(scene);
	}

	public static string Hidden(string text) { return EncryptManager.getInstance().decode(text); }

	public static void Do(string command) { Program.Do(command); }

	public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	/// <summary>
	/// Hero searches again on every use, so after each Load it refers to the new scene's hero.
	/// </summary>
	public static PlayerController Hero { get { return Find<PlayerController>(); } }

	public static string Clip { get { return Hero.GetComponent<tk2dSpriteAnimator>().clip; } }

	public static void Put(float x, float y) { Hero.transform.localPosition = new Vector3(x, y, 0f); }

	public static T At<T>(float x) where T : Component
	{
		// The x is compared with exact float equality, so only objects placed exactly at that
		// value match, and First throws if none does.
		return UnityEngine.Object.FindObjectsOfType<T>().First(c => c.transform.position.x == x);
	}

	// What the scripts and the engine print, errors included, while the action runs.
	public static string Output(Action action)
	{
		// Standard output and standard error both go to one writer, so the returned text holds
		// messages and errors in the order they were written.
		var output = new StringWriter();
		TextWriter console = Console.Out, errors = Console.Error;
		Console.SetOut(output);
		Console.SetError(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
			Console.SetError(errors);
		}
		return output.ToString();
	}
}
