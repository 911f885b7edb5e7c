/*
 * Plays the game from standard input: Main loads a scene, then passes each non-blank line to Do.
 * Do sets input or calls scripts, then advances frames through Run. Status is printed after the
 * load and after every command. The loop ends when input runs out or when Application.Quit is
 * called.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's part: loads the scene named by the first argument (else the one with ShowAdmob),
/// runs 60 frames a game second and reads one command a line, answering each with a status line.
/// </summary>
public static class Program
{
	static void Main(string[] args)
	{
		// This default and Scenes.Register pass the same literal through decode, so the key always
		// matches the Popups builder.
		Start(args.Length > 0 ? args[0] : EncryptManager.getInstance().decode("Jg4ABg=="));
		Console.WriteLine(Status());
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0)
				continue;
			try
			{
				Do(line);
			}
			catch (Exception e)
			{
				// Invoke wraps an exception thrown by the called method, so the inner exception
				// carries the message worth showing.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
				Console.WriteLine("commands: key NAME [frames], press BUTTON [frames], click TYPE METHOD, open NAME, pick ITEM, wait [frames]");
			}
			Console.WriteLine(Status());
		}
	}

	// The frame that loads the scene, then the scene's first frame.
	public static void Start(string scene)
	{
		Scenes.Register();
		Application.LoadLevel(scene);
		// LoadLevel only records the name; the first frame builds the scene at its end, and the
		// second runs its Start and Update.
		Run(2);
	}

	public static void Do(string command)
	{
		string[] word = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A trailing integer sets the frame count: "wait 5" runs 5 frames, while "key LeftArrow"
		// runs one.
		int frames = word.Length > 1 && int.TryParse(word[word.Length - 1], out int n) ? n : 1;
		switch (word[0])
		{
			case "key":
				Input.Hold(Enum.Parse<KeyCode>(word[1]), frames);
				Run(frames);
				break;
			case "press":
				GameObject button = GameObject.Find(word[1]);
				button.SendMessage("OnPress", true);
				Run(frames);
				button.SendMessage("OnPress", false);
				break;
			case "click":
				// First throws when no script has that type name; GetMethod sees only public
				// methods, and Invoke passes no arguments.
				MonoBehaviour target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().First(b => b.GetType().Name == word[1]);
				target.GetType().GetMethod(word[2]).Invoke(target, null);
				Run(1);
				break;
			case "open":
				// Searches Engine.objects, which keeps inactive objects but not prefabs.
				Engine.objects.First(o => o.name == word[1]).SetActive(true);
				Run(1);
				break;
			case "pick":
				// Setting the value it already has runs no onChange callback.
				UnityEngine.Object.FindObjectOfType<UIPopupList>().value = word[1];
				Run(1);
				break;
			case "wait":
				Run(frames);
				break;
			default:
				throw new ArgumentException("unknown command " + word[0]);
		}
	}

	static void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame();
	}

	public static string Status()
	{
		PlayerController hero = UnityEngine.Object.FindObjectOfType<PlayerController>();
		var popups = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(b => b is UIPopupList || b.GetType().Name.StartsWith("popup", StringComparison.OrdinalIgnoreCase));
		return "scene=" + Application.loadedLevelName
			+ (hero == null ? "" : $" hero=({hero.transform.position.x:0.00},{hero.transform.position.y:0.00}) clip={hero.GetComponent<tk2dSpriteAnimator>().clip} playerDie={hero.playerDie}")
			+ $" lives={GameContex.numLifes} level={GameContex.curLevel} next={GameContex.nextLevel} score={GameContex.numScore} coins={GameContex.numCoin}"
			+ $" super={GameContex.isSupperMario} shooting={GameContex.isShooting} shield={GameContex.isShield} timeScale={Time.timeScale}"
			+ " popups=[" + string.Join(",", popups.Select(b => Describe(b.gameObject))) + "] language=" + Localization.language;
	}

	// An object with its active parts, and the sprite or the list item it shows.
	static string Describe(GameObject o)
	{
		// Recurses into active children, so a setting popup whose icons have no sprite name reads
		// popupSetting(btn_sound(icon:) btn_music(icon:)).
		string[] parts = Engine.objects.Where(c => c.activeSelf && c.transform.parent == o.transform).Select(Describe).ToArray();
		UISprite sprite = o.GetComponent<UISprite>();
		UIPopupList list = o.GetComponent<UIPopupList>();
		return o.name + (sprite == null ? "" : ":" + sprite.spriteName) + (list == null ? "" : "[" + string.Join(" ", list.items) + "]:" + list.value)
			+ (parts.Length == 0 ? "" : "(" + string.Join(" ", parts) + ")");
	}
}
