/*
 * Fills the required UIPopupList with Localization.knownLanguages, selects the current language,
 * and on each change sets Localization.language to the chosen entry.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]

public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	static EventDelegate.Callback fc;

	void Awake ()
	{
		mList = GetComponent<UIPopupList>();
		Refresh();
	}
	
	void Start ()
	{
		EventDelegate.Add(mList.onChange, delegate()
        { 
            Localization.language = UIPopupList.current.value; 
         }); 
	}

	public void Refresh ()
	{
		// Does nothing before Awake has cached the list or when no languages are known, so it can
		// be called again later to rebuild the entries.
		if (mList != null && Localization.knownLanguages != null)
		{
			mList.items.Clear();

			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);

			mList.value = Localization.language;
		}
	}
}
