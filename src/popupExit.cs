using UnityEngine;

/// <summary>
/// Exit confirmation; tries to show the preloaded interstitial as it opens.
/// </summary>
public class popupExit : MonoBehaviour {
	// Use this for initialization
	void Start () {
        ShowAdmob.Instance.ShowBigBanner();
	} 
	// Update is called once per frame
	void Update () {
	}
	public void YesButton()
	{
        PriraDor.SoundManager.PlayClickButton();
		// Application.Quit has no effect in the editor.
		Application.Quit();
	}
	public void NoButton()
	{
        PriraDor.SoundManager.PlayClickButton();
        gameObject.SetActive(false);
	}
}
