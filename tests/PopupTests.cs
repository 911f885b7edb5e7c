/*
 * Checks the popups and shared services: pause, win, settings and exit popups, SoundManager,
 * ShowAdmob, the language list and the shield's turning. Each test starts from Play.Load and
 * drives clicks, opens, picks and frames through Do. It then reads what they leave in MainScene,
 * GameContex, PlayerPrefs, Application and the console output.
 */
using System.Linq;
using PriraDor;
using UnityEngine;
using Xunit;
using static Play;

public class PopupTests
{
	/// <summary>
	/// The PlayerPrefs keys are kept encoded and go through Hidden before each PlayerPrefs call; in
	/// these tests the value 1 goes with the music stopped and 2 with it playing.
	/// </summary>
	const string SoundKey = "PQ4YDQwjDgUbBA==", MusicKey = "IxQeCgsjDgUbBA==";

	[Fact]
	public void PauseFreezesAndItsButtonsResumeRestartOrLeave()
	{
		Load(Game);
		MainScene main = MainScene.Instance;
		// The score and coins are made nonzero so that the later restart's reset to 0 shows.
		GameContex.numScore = 700;
		GameContex.numCoin = 3;
		Do("click MainScene ButtonPause");
		// Pausing sets timeScale to 0, shows popupPause, hides the move buttons and sets
		// isStopClick.
		Assert.True(Time.timeScale == 0f && main.popupPause.activeSelf && !main.moveButton_Parent.activeSelf && main.isStopClick);
		float x = Hero.transform.position.x;
		Do("key RightArrow 30");
		// While paused, a held key does not move the hero at all.
		Assert.Equal(x, Hero.transform.position.x);
		Do("click PopupPause ButtonResume");
		Assert.True(Time.timeScale == 1f && !main.popupPause.activeSelf && main.moveButton_Parent.activeSelf && !main.isStopClick);

		Do("click MainScene ButtonPause");
		Do("click PopupPause ButtonRestart");
		Do("wait");
		// After restarting and one frame, the score, coins and timeScale are back to their
		// starting values, and a new MainScene has replaced the old one.
		Assert.True(GameContex.numScore == 0 && GameContex.numCoin == 0 && Time.timeScale == 1f);
		Assert.NotSame(main, MainScene.Instance);

		// Level 4 with 2 lives shows that the new-game button resets curLevel, nextLevel and
		// numLifes to 1, 2 and 6 and reloads the game scene.
		GameContex.curLevel = 4;
		GameContex.numLifes = 2;
		Do("click MainScene ButtonPause");
		Do("click PopupPause ButtonNewGame");
		Assert.True(GameContex.curLevel == 1 && GameContex.nextLevel == 2 && GameContex.numLifes == 6);
		Assert.Equal(Game, Application.loadedLevelName);
		Do("wait");
		Do("click MainScene ButtonPause");
		Do("click PopupPause ButtonHome");
		Assert.Equal(Ready, Application.loadedLevelName);
	}

	[Fact]
	public void WinPopupLocksInputAndGoesOnUnlessOnTheLastLevel()
	{
		Load(Game);
		PopupWin win = MainScene.Instance.popupWin.GetComponent<PopupWin>();
		GameContex.nextLevel = 7;
		Do("open popupWin");
		// With nextLevel 7 the win popup locks input, shows btn_Next and hides lLevelMax; Next
		// then makes 7 the current level.
		Assert.True(MainScene.Instance.isStopClick && win.btn_Next.activeSelf && !win.lLevelMax.activeSelf);
		Do("click PopupWin ButtonNext");
		Assert.Equal(7, GameContex.curLevel);
		Do("wait");
		Do("open popupWin");
		// isShield is set only after the popup opens, so clearing it can only come from the Home
		// button.
		GameContex.isShield = true;
		Do("click PopupWin ButtonHome");
		Assert.True(Application.loadedLevelName == Ready && !GameContex.isShield);

		Load(Game);
		GameContex.curLevel = 11;
		Do("open popupWin");
		// The popup is looked up again because Load built a new scene and the old reference
		// belongs to the previous one.
		win = MainScene.Instance.popupWin.GetComponent<PopupWin>();
		// At curLevel 11 the win popup hides btn_Next and shows lLevelMax instead.
		Assert.True(!win.btn_Next.activeSelf && win.lLevelMax.activeSelf);
		Do("click PopupWin ButtonRestart");
		Do("wait");
		// Restarting from there keeps curLevel at 11 and the new scene's win popup starts closed.
		Assert.True(GameContex.curLevel == 11 && !MainScene.Instance.popupWin.activeSelf);
	}

	[Fact]
	public void SettingsFlipTheMuteValuesIconsAndMusic()
	{
		Load(Menu);
		Do("open popupSetting");
		PopupSetting setting = Find<PopupSetting>();
		// These read the icon's sprite name from the button's first child on every call, so each
		// check sees the current icon.
		string SoundIcon() => setting.btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName;
		string MusicIcon() => setting.btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName;
		Assert.Equal(Hidden("DBVAEAcAAUQBDw=="), SoundIcon());
		Do("click PopupSetting SoundButton");
		Assert.True(PlayerPrefs.GetInt(Hidden(SoundKey)) == 1 && !SoundManager.Instance.soundBG.isPlaying);
		Assert.Equal(Hidden("DBVAEAcAAUQBBws="), SoundIcon());
		Do("click PopupSetting SoundButton");
		Assert.True(PlayerPrefs.GetInt(Hidden(SoundKey)) == 2 && SoundManager.Instance.soundBG.isPlaying);
		Assert.Equal(Hidden("DBVAEAcAAUQBDw=="), SoundIcon());
		Do("click PopupSetting MusicButton");
		Assert.True(PlayerPrefs.GetInt(Hidden(MusicKey)) == 1 && !SoundManager.Instance.soundBG.isPlaying);
		Assert.Equal(Hidden("DBVADh0GBgpDDgsK"), MusicIcon());
		Do("click PopupSetting MusicButton");
		Assert.True(PlayerPrefs.GetInt(Hidden(MusicKey)) == 2 && SoundManager.Instance.soundBG.isPlaying);
		Do("click PopupSetting BackButton");
		Assert.False(setting.gameObject.activeSelf);

		Load(Menu);
		// Both keys are stored as 1 before the popup opens, so the icons it shows come from the
		// saved values.
		PlayerPrefs.SetInt(Hidden(SoundKey), 1);
		PlayerPrefs.SetInt(Hidden(MusicKey), 1);
		Do("open popupSetting");
		setting = Find<PopupSetting>();
		Assert.Equal(Hidden("DBVAEAcAAUQBBws="), SoundIcon());
		Assert.Equal(Hidden("DBVADh0GBgpDDgsK"), MusicIcon());
	}

	[Fact]
	public void ExitPopupShowsTheLoadedInterstitialAndAsksToQuit()
	{
		Load(Menu);
		// The exit popup logs its interstitial message while opening, so the check reads the
		// output of the open command.
		Assert.Contains(Hidden("JgADBwQQJgcaBB8fAQcaCAwPJwUKBwsFTQkDCwAVTRENFgoAGAQJ"), Output(() => Do("open popupExit")));
		Do("click popupExit NoButton");
		// The No button removes the popup from the scene, not just hides it.
		Assert.Null(Find<popupExit>());
		Do("open popupExit");
		Do("click popupExit YesButton");
		Assert.True(Application.quit);
	}

	[Fact]
	public void EffectsPlayUnlessMutedAndMusicPlaysOnce()
	{
		Load(Menu);
		SoundManager sounds = SoundManager.Instance;
		// The effect sounds are children of the SoundManager's transform.
		Assert.Same(sounds.transform, sounds.soundJump.transform.parent);
		SoundManager.Jump();
		Assert.True(sounds.soundJump.isPlaying);
		PlayerPrefs.SetInt(Hidden(SoundKey), 1);
		SoundManager.Jump();
		// Once the sound key is 1, soundJump no longer reads as playing after Jump.
		Assert.False(sounds.soundJump.isPlaying);

		PlayerPrefs.SetInt(Hidden(SoundKey), 2);
		// The stub AudioSource logs the name of the object it plays on, so "soundBG" in the output
		// shows that the music was started.
		Assert.Contains("soundBG", Output(SoundManager.PlayHomeBG));
		Application.LoadLevel(Ready);
		Do("wait");
		Assert.Same(sounds, SoundManager.Instance);
		// After loading Ready the same SoundManager is still the instance, and a second PlayHomeBG
		// starts nothing.
		Assert.DoesNotContain("soundBG", Output(SoundManager.PlayHomeBG));
		SoundManager.StopHomeBG();
		Assert.False(sounds.soundBG.isPlaying || sounds.isSoundHomeBG);
	}

	[Fact]
	public void OneShowAdmobServesEveryAdAndItsHandlersLog()
	{
		string started = Output(() => Load(Menu));
		Assert.Contains(Hidden("JgADBwQQJgcaBB8fAQcaCAwPJBoODQsFTQkDCwAVTRENFgoAGAQJQg=="), started);
		ShowAdmob admob = ShowAdmob.Instance;
		Application.LoadLevel(Menu);
		Do("wait");
		// Reloading the menu still leaves exactly one ShowAdmob, the same object as before.
		Assert.Same(admob, Object.FindObjectsOfType<ShowAdmob>().Single());

		Assert.Contains(Hidden("JgADBwQQLg0iDgwIEApOBBsGBgFPGwsCCAUDCwpP"), Output(() => Do("click ShowAdmob RequestShowSmallBanner")));
		Assert.Contains(Hidden("JgADBwQQLg0hEQgCEApOBBsGBgFPGwsCCAUDCwo="), Output(() => Do("click ShowAdmob ShowSmallBanner")));
		Assert.Contains("hidden", Output(() => Do("click ShowAdmob HideSmallBanner")));
		Assert.Contains("destroyed", Output(() => Do("click ShowAdmob DestroySmallBanner")));
		// Each click runs the named ShowAdmob action, and the check looks for its log line.
		Assert.Contains(Hidden("JgADBwQQJgcaBB8fAQcaCAwPJwUKBwsFTQkDCwAVTRENFgoAGAQJ"), Output(() => Do("click ShowAdmob ShowInter")));
	}

	[Fact]
	public void LanguageListOpensOnTheCurrentLanguageAndPickingChangesIt()
	{
		Load(Menu);
		UIPopupList list = Find<UIPopupList>();
		Assert.Equal(Localization.knownLanguages, list.items);
		Assert.Equal(Localization.language, list.value);
		// Any language other than the current one will do, so the pick always changes the
		// language.
		string other = list.items.First(l => l != Localization.language);
		Do("pick " + other);
		Assert.Equal(other, Localization.language);
	}

	[Fact]
	public void ShieldTurnsLeftOrRightByItsType()
	{
		Load(Game);
		GameObject shield = Hero.shieldObj;
		// The clone turns right while the original shield keeps its own type; setting the clone
		// active after changing typeRotate applies the new type.
		ShieldRotate right = ((GameObject)Object.Instantiate(shield)).GetComponent<ShieldRotate>();
		right.typeRotate = TypeRotate.ROTATE_RIGHT;
		right.gameObject.SetActive(true);
		Do("open shield");
		Do("wait 59");
		// After 59 frames the two shields have turned equally in opposite directions; the stub's
		// Rotate never wraps, so the left turn reads as -86 rather than 274.
		Assert.Equal(-86f, shield.transform.localEulerAngles.z, 2);
		Assert.Equal(86f, right.transform.localEulerAngles.z, 2);
	}
}
