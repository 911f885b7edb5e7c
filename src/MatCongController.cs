using UnityEngine;

/// <summary>
/// A pipe's mouth: tells the hero standing in it which pipe he may enter.
/// </summary>
public class MatCongController : MonoBehaviour {
	public bool isNgang = false;
	public bool isDoc = false;
	public int numLevelNext;
	
	void OnTriggerEnter2D(Collider2D col)
	{
		PlayerController player = col.GetComponent<PlayerController>();
		if(player != null){
			player.matCongTrigger = gameObject;
		}
	}
	
	void OnTriggerExit2D(Collider2D col)
	{
		PlayerController player = col.GetComponent<PlayerController>();
		if(player != null){
			player.matCongTrigger = null;
		}
	}
}
