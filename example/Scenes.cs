/*
 * Builds scenes and prefabs in code: Register files the builders in Engine's tables, and each
 * builder creates objects through Obj, Tagged and Box, then sets the scripts' public fields
 * directly. Engine runs the builders with building set, so no Awake fires until everything exists.
 */
using System.Reflection;
using Prime31;
using PriraDor;
using UnityEngine;

/// <summary>
/// Builds each scene, and the prefab that Resources loads, as the engine would load them.
/// Layers: 9 ground and pipe, 10 one-way platform, 11 enemy body, 12 brick, 14 enemy head.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.scenes[EncryptManager.getInstance().decode("Jg4ABg==")] = Popups;
		Engine.scenes[EncryptManager.getInstance().decode("PAQMBxE=")] = Labels;
		Engine.scenes[EncryptManager.getInstance().decode("IwAEDQ==")] = Level;
		// This one is a prefab, not a scene: Resources.Load with this key runs Sounds and takes
		// the result out of the live objects.
		Engine.prefabs[EncryptManager.getInstance().decode("PQ4YDQw4DgcPBgge")] = Sounds;
	}

	// ShowAdmob, the settings and exit popups (inactive) and the language list.
	static void Popups()
	{
		ShowAdmob admob = Obj("ShowAdmob", null, 0f, 0f).AddComponent<ShowAdmob>();
		admob.adUnitID = "placeholder-banner-unit";
		admob.interUnitID = "placeholder-interstitial-unit";
		PopupSetting setting = Obj("popupSetting", null, 0f, 0f).AddComponent<PopupSetting>();
		setting.btn_sound = Obj("btn_sound", setting.gameObject, 0f, 0f);
		setting.btn_music = Obj("btn_music", setting.gameObject, 0f, 0f);
		Obj("icon", setting.btn_sound, 0f, 0f).AddComponent<UISprite>();
		Obj("icon", setting.btn_music, 0f, 0f).AddComponent<UISprite>();
		// It is deactivated only after its buttons are wired, and the load's Awake pass skips
		// inactive objects.
		setting.gameObject.SetActive(false);
		Obj("popupExit", null, 0f, 0f).AddComponent<popupExit>().gameObject.SetActive(false);
		Obj("languages", null, 0f, 0f).AddComponent<UIPopupList>().gameObject.AddComponent<LanguageSelection>();
	}

	static void Labels()
	{
		Fill<UILabel>(Obj("ReadyScene", null, 0f, 0f).AddComponent<ReadyScene>(), null);
	}

	static GameObject Sounds()
	{
		SoundManager sounds = Obj("SoundManager", null, 0f, 0f).AddComponent<SoundManager>();
		Fill<AudioSource>(sounds, null);
		return sounds.gameObject;
	}

	// Along the ground (top at y 0) from the hero at x 0: a one-way platform behind him, then the
	// items, bricks and enemies, the pipe, the goal, and the ground's end at x 20. Objects with a
	// tag are named by it.
	static void Level()
	{
		MainScene main = Obj("MainScene", null, 0f, 0f).AddComponent<MainScene>();
		GameObject cam = Obj("Camera", null, 0f, 1f);
		main.cameraObj = cam.transform;
		main.postLeftCamera = Obj("postLeftCamera", cam, -2.4f, -1.2f).transform;
		main.moveButton_Parent = Obj("moveButton_Parent", null, 0f, 0f);
		// Each ButtonController field of MainScene gets a child of moveButton_Parent named after
		// the field, which is the name press looks up, as in press btn_PlayerJump.
		Fill<ButtonController>(main, main.moveButton_Parent);
		main.popupPause = Obj("popupPause", null, 0f, 0f);
		main.popupPause.AddComponent<PopupPause>();
		PopupWin win = Obj("popupWin", null, 0f, 0f).AddComponent<PopupWin>();
		main.popupWin = win.gameObject;
		win.btn_Next = Obj("btn_Next", main.popupWin, 0f, 0f);
		win.lLevelMax = Obj("lLevelMax", main.popupWin, 0f, 0f);
		main.effectWinObj = win.effectWin = Obj("effectWin", null, 0f, 0f);
		foreach (GameObject hidden in new[] { main.popupPause, main.popupWin, win.lLevelMax, main.effectWinObj })
			hidden.SetActive(false);
		main.Ins_Obj_Parent = Obj("Ins_Obj_Parent", null, 0f, 0f);
		// Bits 11 and 14 give 2048 + 16384 = 18432, the enemy bodies and heads; 1 << 12 is 4096,
		// the bricks.
		main.layerEnemy = 1 << 11 | 1 << 14;
		main.mask_HeadTrigger = 1 << 12;
		// Prefab takes these out of the live objects, so they act only as Instantiate templates;
		// textScore's UILabel is the one InstanceTextScore writes.
		main.effectAnItem = Engine.Prefab(new GameObject("effectAnItem"));
		main.textScore = Engine.Prefab(new GameObject("textScore"));
		main.textScore.AddComponent<UILabel>();

		// At y 0.18, the 0.36-high box reaches down exactly to the ground's top at 0.
		GameObject hero = Obj("Player", null, 0f, 0.18f);
		Box(hero, 0.2f, 0.36f, false);
		hero.AddComponent<Rigidbody2D>();
		hero.AddComponent<tk2dSprite>();
		hero.AddComponent<tk2dSpriteAnimator>();
		CharacterController2D controller = hero.AddComponent<CharacterController2D>();
		// The mask is 5632, so ground, pipes, one-way platforms and bricks are all landed on; only
		// layer 10 is dropped through when one-way platforms are ignored.
		controller.platformMask = 1 << 9 | 1 << 10 | 1 << 12;
		controller.oneWayPlatformMask = 1 << 10;
		PlayerController player = hero.AddComponent<PlayerController>();
		player.shieldObj = Obj("shield", hero, 0f, 0f);
		player.shieldObj.AddComponent<ShieldRotate>();
		player.shieldObj.SetActive(false);
		player.bullet_Obj = Engine.Prefab(new GameObject("bullet"));
		Box(player.bullet_Obj, 0.08f, 0.08f, true);
		player.bullet_Obj.AddComponent<BulletPlayer_Controller>();

		// Centred at x 8.5 and 23 wide, the ground spans x -3 to 20; centred at y -0.5 and 1 high,
		// its top is at 0.
		Box(Obj("ground", null, 8.5f, -0.5f, 9), 23f, 1f, false);
		Box(Obj("oneWayPlatform", null, -1.5f, 0.45f, 10), 0.6f, 0.1f, false);
		Nam(3.5f, 0.1f, 0f);
		// The brick's item is a Nam prefab moving 0.5 units a second, while the Nam at 3.5 has
		// speed 0 and stays put.
		Brick(5f).item = Engine.Prefab(Nam(0f, 0f, 0.5f));
		Item(EncryptManager.getInstance().decode("Jg4M"), 6.5f, 0.1f);
		Enemy(8f, 0.12f);
		Brick_Item_Controller brick = Brick(10f);
		// The brick's top is 0.9 + 0.16 = 1.06, so the 0.24-high enemy centred at 1.18 and the
		// 0.2-high Nam at 1.16 both stand on it.
		brick.enemyOnBrick = Enemy(10f, 1.18f);
		brick.namOnBrick = Nam(10.1f, 1.16f, 0.1f);
		Item(EncryptManager.getInstance().decode("PQAC"), 12f, 0.1f);
		Item(EncryptManager.getInstance().decode("Jg4MIgYhBwAa"), 14f, 0.2f).AddComponent<EnemyHoaController>();
		GameObject pipe = Obj("pipe", null, 16f, 0.3f, 9);
		Box(pipe, 0.6f, 0.6f, false);
		// The mouth's centre is at world y 0.3 + 0.35 = 0.65, so its box spans 0.55 to 0.75 and
		// overlaps the pipe's top at 0.6, where a standing hero reaches it.
		GameObject mouth = Obj("pipeMouth", pipe, 0f, 0.35f);
		Box(mouth, 0.4f, 0.2f, true);
		MatCongController matCong = mouth.AddComponent<MatCongController>();
		matCong.isDoc = true;
		matCong.numLevelNext = 11;
		GameObject pole = Tagged(EncryptManager.getInstance().decode("LQ4ZIAc="), null, 18f, 0f);
		// The offset lifts the 2-high trigger so it spans y 0 to 2 above the pole's foot.
		Box(pole, 0.1f, 2f, true).offset = new Vector2(0f, 1f);
		Obj(EncryptManager.getInstance().decode("IgAuDCQQGQwC") + GameContex.curLevel, pole, -0.15f, 1.8f).AddComponent<CotCoControler>();
	}

	static GameObject Obj(string name, GameObject parent, float x, float y, int layer = 0)
	{
		var go = new GameObject(name) { layer = layer };
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	static GameObject Tagged(string tag, GameObject parent, float x, float y, int layer = 0)
	{
		GameObject go = Obj(tag, parent, x, y, layer);
		go.tag = tag;
		return go;
	}

	static BoxCollider2D Box(GameObject go, float width, float height, bool isTrigger)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = isTrigger;
		return box;
	}

	// Gives each public field of type T a child object of the field's name that holds a new T.
	static void Fill<T>(Component owner, GameObject parent) where T : Component, new()
	{
		// GetFields without flags returns only public fields, so private fields of type T stay
		// unset.
		foreach (FieldInfo field in owner.GetType().GetFields())
			if (field.FieldType == typeof(T))
				field.SetValue(owner, Obj(field.Name, parent ?? owner.gameObject, 0f, 0f).AddComponent<T>());
	}

	static GameObject Item(string tag, float x, float y)
	{
		GameObject item = Tagged(tag, null, x, y);
		Box(item, 0.2f, 0.2f, true);
		return item;
	}

	static GameObject Nam(float x, float y, float speed)
	{
		GameObject nam = Item(EncryptManager.getInstance().decode("IAAAPDgdAAcJFQI="), x, y);
		nam.AddComponent<Item_Nam_Controller>().normalizedHorizontalSpeed = speed;
		return nam;
	}

	static Brick_Item_Controller Brick(float x)
	{
		// Centred at 0.9 and 0.32 high, the brick's bottom is at 0.74, above the standing hero's
		// top at 0.36.
		GameObject brick = Tagged(EncryptManager.getInstance().decode("LBMEAAM="), null, x, 0.9f, 12);
		Box(brick, 0.32f, 0.32f, false);
		return brick.AddComponent<Brick_Item_Controller>();
	}

	// The body is hit from the side; the narrower head on top of it is stomped.
	static GameObject Enemy(float x, float y)
	{
		GameObject body = Tagged(EncryptManager.getInstance().decode("Kw8IDhE="), null, x, y, 11);
		Box(body, 0.2f, 0.24f, false);
		body.AddComponent<EnemyController>();
		// The head spans body y + 0.12 to y + 0.20 on layer 14 and is 0.04 narrower than the body
		// on each side.
		Box(Tagged(EncryptManager.getInstance().decode("BgQMBzcQAQwDGA=="), body, 0f, 0.16f, 14), 0.12f, 0.08f, false);
		return body;
	}
}
