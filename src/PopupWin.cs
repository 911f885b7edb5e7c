/*
 * Drives the win popup. On Start, when the current level is 11 it hides the next button and shows
 * the level-max object, and it sets MainScene's isStopClick. Its buttons advance, replay or return
 * home by loading a scene.
 */
using UnityEngine;

public class PopupWin : MonoBehaviour {
    public GameObject btn_Next;
    public GameObject lLevelMax;
    public GameObject effectWin;

	void Start () {
        if (GameContex.curLevel == 11)
        {
            btn_Next.SetActive(false);
            lLevelMax.SetActive(true);
        }

        GameContex.isShield = false; // ko dc boi pause game

        MainScene.Instance.isStopClick = true; //sử dụng KeyDown()
    }

	void Update () {	
	}

    public void ButtonNext()
    {
        PriraDor.SoundManager.PlayClickButton();
        // nextLevel is copied into curLevel before the load, so the reloaded scene starts that
        // level.
        GameContex.curLevel = GameContex.nextLevel; //going on next level
        Application.LoadLevel(EncryptManager.getInstance().decode("IwAEDQ=="));
    }
    public void ButtonRestart()
    {
        PriraDor.SoundManager.PlayClickButton();
        Application.LoadLevel(EncryptManager.getInstance().decode("IwAEDQ=="));
    }
    public void ButtonHome()
    {
        PriraDor.SoundManager.PlayClickButton();
        GameContex.isSupperMario = false;
        GameContex.isShooting = false;
        GameContex.isShield = false;
        Application.LoadLevel(EncryptManager.getInstance().decode("PAQMBxE="));
    }
}
