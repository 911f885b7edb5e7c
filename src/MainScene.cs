/*
 * Holds the game scene's wired references and shared flags behind a lazily found singleton,
 * through which enemies score. Start records coins and score at the level's start and restores
 * timeScale. Update adds scaled time to numTime, InstanceTextScore adds points and spawns a label,
 * and ButtonPause freezes time behind the pause popup.
 */
using UnityEngine;

/// <summary>
/// The game scene's hub: camera, move buttons, popups and the input flags the hero reads.
/// </summary>
public class MainScene : MonoBehaviour {
	public Transform cameraObj;
	public Transform postLeftCamera;
	public ButtonController btn_PlayerLeft;
	public ButtonController btn_PlayerRight;
	public ButtonController btn_PlayerJump;
	public ButtonController btn_PlayerDown;
	public ButtonController btn_PlayerShoot;
	public GameObject moveButton_Parent;
	public GameObject popupPause;
	public GameObject popupWin;
	public GameObject effectWinObj;
	public GameObject effectAnItem;
	public GameObject textScore;
	public GameObject Ins_Obj_Parent;
	public LayerMask layerEnemy;
	public LayerMask mask_HeadTrigger;
	
	public bool isPlayerLeft = false;
	public bool isPlayerRight = false;
	public bool isPlayerJump = false;
	public bool isStopClick = false;
	public bool readyHead = true;
	public float numTime = 0;
	public int numCoinStartLV;
	public int numScoreStartLV;
	
	private static MainScene _instance;
	public static MainScene Instance
	{
		get
		{
			// Unity's == treats a destroyed object as null, so after a scene reload the next call
			// finds the new MainScene.
			if (_instance == null)
			{
				_instance = FindObjectOfType<MainScene>();
			}
			return _instance;
		}
	}
	
	void Start () {
		// Restart from the pause popup goes back to these.
		numCoinStartLV = GameContex.numCoin;
		numScoreStartLV = GameContex.numScore;
		// timeScale is static and outlives scene loads, so a scene left while paused would
		// otherwise start frozen.
		Time.timeScale = 1f;
	}
	
	void Update () {
		numTime += Time.deltaTime;
	}
	
	public void InstanceTextScore(int score, Vector3 pos)
	{
		GameContex.numScore += score;
		GameObject text = (GameObject) Instantiate(textScore, pos, Quaternion.identity);
		text.GetComponent<UILabel>().text = score.ToString();
	}
	
	/// <summary>
	/// The inverse of PopupPause.ButtonResume.
	/// </summary>
	public void ButtonPause()
	{
		isStopClick = true;
		PriraDor.SoundManager.Pause();
		popupPause.SetActive(true);
		moveButton_Parent.SetActive(false);
		Time.timeScale = 0f;
	}
}
