/*
 * Handles the pause popup's buttons. Resume hides the popup, shows the movement buttons and sets
 * Time.timeScale back to 1. The other buttons reset GameContex state and load a scene through
 * Application.LoadLevel.
 */
using UnityEngine;

public class PopupPause : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ButtonResume()
    {
        MainScene.Instance.isStopClick = false;  //sử dụng KeyDown()

        PriraDor.SoundManager.PlayClickButton();
        gameObject.SetActive(false);
        MainScene.Instance.moveButton_Parent.SetActive(true);

        Time.timeScale = 1.0f;
    }
    public void ButtonRestart()
    {
        PriraDor.SoundManager.PlayClickButton();

        // Restart puts coin and score back to the values MainScene recorded when the level began,
        // so anything gained in this attempt is dropped, while lives and level stay as they are.
        GameContex.numCoin = MainScene.Instance.numCoinStartLV;
        GameContex.numScore = MainScene.Instance.numScoreStartLV;

        GameContex.isSupperMario = false;
        GameContex.isShooting = false;
        GameContex.isShield = false;

        Application.LoadLevel(EncryptManager.getInstance().decode("IwAEDQ==")); //load lai cap do hien tai
    }
    public void ButtonNewGame()
    {
        PriraDor.SoundManager.PlayClickButton();
        // A new game sets lives to 6 and starts again from level 1, with level 2 queued next.
        GameContex.numLifes = 6;
        GameContex.curLevel = 1;
        GameContex.nextLevel = 2;
        GameContex.numScore = 0;
        GameContex.numCoin = 0;
        GameContex.isSupperMario = false;
        GameContex.isShooting = false;
        GameContex.isShield = false;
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
