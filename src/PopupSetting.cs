/*
 * Shows and toggles the sound and music settings kept in PlayerPrefs, swapping the sprite on the
 * first child of each button to match. Start sets both sprites from the stored values. Each toggle
 * flips its own value between 1 and 2, redraws its sprite, then calls PlayHomeBG so background
 * music starts or stops at once.
 */
using UnityEngine;

public class PopupSetting : MonoBehaviour {

    public GameObject btn_sound;
    public GameObject btn_music;
	// Use this for initialization
	void Start () {
        // A stored 1 picks the first sprite; any other value, including 0 when the key was never
        // written, picks the second.
        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("PQ4YDQwjDgUbBA==")) == 1)
        {
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("DBVAEAcAAUQBBws="); 
        }
        else
        {
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("DBVAEAcAAUQBDw==");
        }

        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("IxQeCgsjDgUbBA==")) == 1)
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("DBVADh0GBgpDDgsK");
        }
        else
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("DBVADh0GBgpDDgM=");
        }
	}

    public void MusicButton()
    {
        //xu ly checked

        int temp_SoundValue = PlayerPrefs.GetInt(EncryptManager.getInstance().decode("IxQeCgsjDgUbBA=="));
        // Toggle rule: 1 becomes 2 and anything else becomes 1, so an unset key (0) goes to 1 on
        // the first press, which SoundManager treats as muted.
        if (temp_SoundValue == 1)
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("IxQeCgsjDgUbBA=="), 2);
        }
        else
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("IxQeCgsjDgUbBA=="), 1);
        }

        // The click sound here follows the sound preference, not the music value just changed.
        PriraDor.SoundManager.PlayClickButton();
        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("IxQeCgsjDgUbBA==")) == 1)
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("DBVADh0GBgpDDgsK");
        }
        else
        {
            btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("DBVADh0GBgpDDgM=");
        }

       PriraDor.SoundManager.PlayHomeBG();
    }
    public void SoundButton()
    {
        // Same toggle as MusicButton, applied to the sound key; temp_SoundValue keeps the value
        // from before the flip, and that is what the log line prints.
        int temp_SoundValue = PlayerPrefs.GetInt(EncryptManager.getInstance().decode("PQ4YDQwjDgUbBA=="));
        if(temp_SoundValue == 1)
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("PQ4YDQwjDgUbBA=="), 2);
        }
        else
        {
            PlayerPrefs.SetInt(EncryptManager.getInstance().decode("PQ4YDQwjDgUbBA=="), 1);
        }

        // Played after the flip, so it already obeys the new setting: going from 1 to 2 makes this
        // click audible, going to 1 silences it.
        PriraDor.SoundManager.PlayClickButton();
        if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("PQ4YDQwjDgUbBA==")) == 1)
        {
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("DBVAEAcAAUQBBws=");
        }
        else
        {
            btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("DBVAEAcAAUQBDw==");
        }

        PriraDor.SoundManager.PlayHomeBG();
        Debug.Log(EncryptManager.getInstance().decode("Bw8ZMAcAAQ1O") + temp_SoundValue);
    }
    public void BackButton()
    {
        PriraDor.SoundManager.PlayClickButton();
        gameObject.SetActive(false);
    }
    public void MoreGameButton()
    {
       
    }
    public void ButtonInvFB()
    {
        PriraDor.SoundManager.PlayClickButton();
     }
}
