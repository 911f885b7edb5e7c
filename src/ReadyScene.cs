/*
 * Shows the screen before a level. Start writes lives, level, coins and score from GameContex into
 * the labels, each after a prefix string from EncryptManager. Play loads one scene, while Escape
 * and the back button both load another.
 */
using UnityEngine;

public class ReadyScene : MonoBehaviour {
    public UILabel numLifeCenter;
    public UILabel numLevelCenter;
    public UILabel numLevelTop;
    public UILabel numScoreTop;
    public UILabel numCoinTop;

    private static ReadyScene _instance;
    public static ReadyScene Instance
    {
        get
        {
            // Found with FindObjectOfType on first use, so this returns null when the loaded scene
            // has no ReadyScene.
            if (_instance == null)
            {
                //Find it in scene
                _instance = FindObjectOfType<ReadyScene>();
            }
            return _instance;
        }
    }

	void Start () {
        numLifeCenter.text = EncryptManager.getInstance().decode("FkE=") + GameContex.numLifes;
        numLevelCenter.text = EncryptManager.getInstance().decode("X0w=") + GameContex.curLevel;
        numLevelTop.text = EncryptManager.getInstance().decode("X0w=") + GameContex.curLevel;

        ChangeCoin();
        SetScore(GameContex.numScore);
	}

    void Update()
    {
        // Checked every frame; Escape goes to the same scene as ButtonBack.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel(EncryptManager.getInstance().decode("Jg4ABg=="));
        }
    }

    public void ButtonPlay()
    {
        //goi vao game
        PriraDor.SoundManager.PlayClickButton();
        Application.LoadLevel(EncryptManager.getInstance().decode("IwAEDQ=="));
    }
    public void ButtonBack()
    {
        PriraDor.SoundManager.PlayClickButton();
        Application.LoadLevel(EncryptManager.getInstance().decode("Jg4ABg==")); // load Loading
    }

    /// <summary>
    /// Picks one of six prefixes by the score's number of digits. For example, 42 falls in the
    /// under-100 branch and 123456 in the last one, and negative scores take the first.
    /// </summary>
    public void SetScore(int Score)
    {
        //maxScore = 999999
        if (Score < 10)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("XlFdU1g=") + Score;
        }
        else if (Score < 100)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("XlFdUw==") + Score;
        }
        else if (Score < 1000)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("XlFd") + Score;
        }
        else if (Score < 10000)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("XlE=") + Score;
        }
        else if (Score < 100000)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("Xg==") + Score;
        }
        else
        {
            numScoreTop.text = EncryptManager.getInstance().decode("EA==") + Score;
        }

    }
    public void ChangeCoin()
    {
        // Coins below 10 get one prefix and anything from 10 up gets another, so 7 takes the first
        // branch and 15 the second.
        if (GameContex.numCoin < 10)
        {
            numCoinTop.text = EncryptManager.getInstance().decode("FkFd") + GameContex.numCoin;
        }
        else
        {
            numCoinTop.text = EncryptManager.getInstance().decode("FkE=") + GameContex.numCoin;
        }

    }
}
