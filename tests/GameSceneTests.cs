/*
 * Checks the play scene end to end, by what the hero, GameContex, the SoundManager sounds and the
 * scene's objects show afterwards. Each test loads the scene through Play.Load, which resets the
 * engine and the shared GameContex values. It places the hero with Put, drives input and frames
 * with Do command strings, and finds objects by their exact x position. Because Load rebuilds
 * everything, a test can call it again midway to start a second case from a fresh scene. The
 * checks depend on where the scene puts its bricks, enemies, items, pipe and goal, for example the
 * enemy at x 8 and the bricks at 5 and 10.
 */
using System.Linq;
using PriraDor;
using UnityEngine;
using Xunit;
using static Play;

public class GameSceneTests
{
	/// <summary>
	/// X and Y read the hero's current world position on every use, so a value that must outlive a
	/// Do, as cameraX and edge do, is first copied to a local.
	/// </summary>
	static float X { get { return Hero.transform.position.x; } }
	static float Y { get { return Hero.transform.position.y; } }

	[Fact]
	public void WalkTurnsTheHeroAndTheCameraFollowsForwardOnly()
	{
		Load(Game);
		Transform camera = MainScene.Instance.cameraObj;
		Do("key RightArrow 60");
		Assert.True(X > 2f && Hero.transform.localScale.x > 0f);
		Assert.Equal(Hidden("Hg0MGg0HMAQHDwQzBxsA"), Clip);
		// After walking right, the camera's local x matches the hero's x exactly.
		Assert.Equal(X, camera.localPosition.x);
		float cameraX = camera.localPosition.x;

		Do("key LeftArrow 200");
		Assert.True(Hero.transform.localScale.x < 0f);
		Assert.Equal(cameraX, camera.localPosition.x);
		// Walking left stops the hero at a limit tied to where the camera stayed: postLeftCamera's
		// local x plus the camera x plus 0.1, checked to 4 decimals; for example a camera at 3 and
		// a postLeftCamera at -4 put the hero at -0.9.
		Assert.Equal(MainScene.Instance.postLeftCamera.localPosition.x + cameraX + 0.1f, X, 4);
		Do("wait");
		Assert.Equal(Hidden("Hg0MGg0HMAQHDwQzHAoCBA=="), Clip);

		float edge = X;
		// The on-screen button turns the hero right again and moves it past the left limit it had
		// reached.
		Do("press btn_PlayerRight 30");
		Assert.True(Hero.transform.localScale.x > 0f && X > edge);
	}

	[Fact]
	public void JumpsByKeyAndButtonWithTheExtraJumps()
	{
		Load(Game);
		Do("key UpArrow");
		Assert.True(Y > 0.2f);
		Assert.Equal(Hidden("Hg0MGg0HMAQHDwQzHxsDEQ=="), Clip);
		// Waiting lets the first jump land, so the next press is a plain jump that plays soundJump
		// and not soundBigJump.
		Do("wait 90");
		Do("press btn_PlayerJump");
		Assert.True(SoundManager.Instance.soundJump.isPlaying && !SoundManager.Instance.soundBigJump.isPlaying);
		Do("wait 12");
		// A second press while still rising counts as the extra jump: it plays soundBigJump and
		// raises the upward velocity.
		float rising = Hero._velocity.y;
		Do("press btn_PlayerJump");
		Assert.True(SoundManager.Instance.soundBigJump.isPlaying && Hero._velocity.y > rising);

		Load(Game);
		// Holding the jump button for 20 frames from a fresh scene also reaches the big jump.
		Do("press btn_PlayerJump 20");
		Assert.True(SoundManager.Instance.soundBigJump.isPlaying);
	}

	[Fact]
	public void DownKeyDropsThroughAOneWayPlatform()
	{
		Load(Game);
		// Dropped just above the one-way platform, the hero settles on its top at 0.68, to 3
		// decimals.
		Put(-1.5f, 0.7f);
		Do("wait 10");
		Assert.Equal(0.68f, Y, 3);
		Do("key DownArrow");
		Do("wait 60");
		// After DownArrow the hero falls through and rests at ground height 0.18.
		Assert.Equal(0.18f, Y, 3);
	}

	[Fact]
	public void PowerUpsOnTouch()
	{
		Load(Game);
		Put(3f, 0.18f);
		Do("key RightArrow 30");
		// The first item, reached from x 3, makes the hero super but not shooting, adds 1000 to
		// the score and raises jumpHeight to 1.2.
		Assert.True(GameContex.isSupperMario && !GameContex.isShooting);
		Assert.Equal(1000, GameContex.numScore);
		Assert.Equal(1.2f, Hero.jumpHeight);
		Put(6f, 0.18f);
		Do("key RightArrow 30");
		Assert.True(GameContex.isShooting);
		Put(11.5f, 0.18f);
		Do("key RightArrow 30");
		Assert.True(GameContex.isShield);
		// After the items at 6 and 11.5 the score has risen by 2000 from the 1000 of the first
		// one.
		Assert.Equal(3000, GameContex.numScore);

		Load(Game);
		Put(6f, 0.18f);
		Do("key RightArrow 30");
		// From a fresh scene the item near x 6 makes a small hero super and not shooting.
		Assert.True(GameContex.isSupperMario && !GameContex.isShooting);
	}

	[Fact]
	public void StompingKillsTheEnemyAndSideContactKillsASmallHero()
	{
		Load(Game);
		Put(8f, 0.9f);
		Do("wait 20");
		// Dropping onto the enemy at x 8 from y 0.9 kills it and scores 100, and the hero is still
		// above 0.3 afterwards instead of resting at ground height 0.18.
		Assert.True(At<EnemyController>(8f).enemyDie && !Hero.playerDie);
		Assert.Equal(100, GameContex.numScore);
		Assert.True(Y > 0.3f);

		Load(Game);
		Put(7.5f, 0.18f);
		Do("key RightArrow 30");
		// Walking into the same enemy from the side kills the small hero, turns off its collider
		// and leaves the enemy alive.
		Assert.True(Hero.playerDie && !Hero.GetComponent<BoxCollider2D>().enabled);
		Assert.False(At<EnemyController>(8f).enemyDie);
	}

	[Fact]
	public void SideContactShrinksASuperHeroAndTheStarShieldKills()
	{
		Load(Game);
		GameContex.isSupperMario = true;
		Put(7.5f, 0.18f);
		Do("key RightArrow 30");
		// The same side contact only takes away the super state of a super hero and shows its
		// shieldObj.
		Assert.True(!GameContex.isSupperMario && !Hero.playerDie && Hero.shieldObj.activeSelf);

		Load(Game);
		GameContex.isShield = true;
		Put(7.5f, 0.18f);
		Do("key RightArrow 30");
		// With isShield set, touching the enemy at 8 kills the enemy, not the hero.
		Assert.True(At<EnemyController>(8f).enemyDie && !Hero.playerDie);
		Put(13.5f, 0.18f);
		Do("key RightArrow 30");
		// The EnemyHoaController near x 14 is removed from the scene, not just flagged, so Find
		// returns null.
		Assert.Null(Find<EnemyHoaController>());

		Load(Game);
		Put(13.5f, 0.18f);
		Do("key RightArrow 30");
		// Without the shield, that same enemy kills the hero.
		Assert.True(Hero.playerDie);
	}

	[Fact]
	public void HeadBumpShowsTheItemOrKillsWhatStandsOnThePlainBrick()
	{
		Load(Game);
		// The count taken before the bump lets the check below see that exactly one
		// Item_Nam_Controller was added.
		int items = Object.FindObjectsOfType<Item_Nam_Controller>().Length;
		Put(5f, 0.18f);
		Do("key UpArrow");
		Do("wait 2");
		// A jump from under the item brick at x 5 sets het_item and plays itemShow within 2
		// frames.
		Assert.True(At<Brick_Item_Controller>(5f).het_item && SoundManager.Instance.itemShow.isPlaying);
		Assert.Equal(items + 1, Object.FindObjectsOfType<Item_Nam_Controller>().Length);

		Load(Game);
		Brick_Item_Controller brick = At<Brick_Item_Controller>(10f);
		Put(10f, 0.18f);
		Do("key UpArrow");
		Do("wait 30");
		Assert.True(!brick.het_item && SoundManager.Instance.not_Trigger_Brick.isPlaying);
		Assert.True(brick.enemyOnBrick.GetComponent<EnemyController>().enemyDie);
		// The plain brick at x 10 keeps het_item false and plays not_Trigger_Brick; the enemy
		// standing on it dies, and the item on it gets a horizontal speed of -0.1.
		Assert.Equal(-0.1f, brick.namOnBrick.GetComponent<Item_Nam_Controller>().normalizedHorizontalSpeed);
	}

	[Fact]
	public void ShootingSpawnsABulletTheWayTheHeroFaces()
	{
		Load(Game);
		GameContex.isShooting = true;
		Put(7f, 0.18f);
		Do("press btn_PlayerShoot");
		BulletPlayer_Controller bullet = Find<BulletPlayer_Controller>();
		// The bullet is parented under Ins_Obj_Parent and starts with a positive speed, because
		// the hero faces right at load.
		Assert.Same(MainScene.Instance.Ins_Obj_Parent.transform, bullet.transform.parent);
		Assert.True(bullet.normalizedHorizontalSpeed > 0f);
		Do("wait 20");
		Assert.True(At<EnemyController>(8f).enemyDie);
		// Within 20 frames the bullet reaches the enemy at x 8, kills it and is removed.
		Assert.Null(Find<BulletPlayer_Controller>());

		Load(Game);
		GameContex.isShooting = true;
		Do("key LeftArrow");
		Do("press btn_PlayerShoot");
		bullet = Find<BulletPlayer_Controller>();
		// After one LeftArrow the hero faces left, so the bullet's speed is negative and it
		// appears left of the hero.
		Assert.True(bullet.normalizedHorizontalSpeed < 0f && bullet.transform.position.x < X);
	}

	[Fact]
	public void DownOnAVerticalPipeEntersIt()
	{
		Load(Game);
		// The hero is dropped onto the pipe at x 16 and given 30 frames to land before pressing
		// down.
		Put(16f, 1f);
		Do("wait 30");
		Do("press btn_PlayerDown");
		Assert.Equal(11, GameContex.nextLevel);
		Assert.True(MainScene.Instance.isStopClick);
		// Output captures the console, so an empty result means the next frame logs nothing,
		// errors included.
		Assert.Equal("", Output(() => Do("wait")));
	}

	[Fact]
	public void TouchingTheGoalSlidesTheFlagDown()
	{
		Load(Game);
		// nextLevel is first set to 0, so the later value of 2 can only come from touching the
		// goal.
		GameContex.nextLevel = 0;
		// The flag's object is found by name, a hidden prefix followed by 1.
		Transform flag = GameObject.Find(Hidden("IgAuDCQQGQwC") + 1).transform;
		Put(17.5f, 0.18f);
		Do("key RightArrow 30");
		Assert.Equal(2, GameContex.nextLevel);
		Assert.True(SoundManager.Instance.keoCo.isPlaying);
		Do("wait 60");
		// After 60 frames the flag has slid down to a local y of 0.
		Assert.Equal(0f, flag.localPosition.y);
	}

	[Fact]
	public void FallingOffTheGroundKillsTheHero()
	{
		Load(Game);
		Put(19.8f, 0.18f);
		// Walking right from x 19.8 runs off the end of the ground; the extra frame lets the fall
		// register.
		Do("key RightArrow 60");
		Do("wait");
		Assert.True(Hero.playerDie);
		Assert.Equal(Hidden("Hg0MGg0HMAQHDwQzEQcL"), Clip);
	}
}
