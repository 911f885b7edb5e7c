// Stand-in for the NGUI widgets the scripts use: UIPopupList, EventDelegate, Localization (its
// languages are the header row of Resources/Localization.txt after the key column), UISprite and
// UILabel. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mValue;

	// A new value runs the onChange callbacks with current set to this list.
	public string value
	{
		get { return mValue; }
		set
		{
			if (mValue == value)
				return;
			mValue = value;
			UIPopupList previous = current;
			current = this;
			foreach (EventDelegate d in onChange.ToList())
				d.callback();
			current = previous;
		}
	}
}

public class EventDelegate
{
	public delegate void Callback();
	internal Callback callback;

	public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate { callback = callback }); }
}

public static class Localization
{
	public static string[] knownLanguages = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt")).First().Split(',').Skip(1).ToArray();
	static string mLanguage;

	public static string language
	{
		get { return mLanguage ?? knownLanguages[0]; }
		set { mLanguage = value; }
	}
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UILabel : MonoBehaviour
{
	public string text;
}
