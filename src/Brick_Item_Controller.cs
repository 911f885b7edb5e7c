using UnityEngine;

/// <summary>
/// A brick the hero bumps from below; one holding an item shows it on top once.
/// </summary>
public class Brick_Item_Controller : MonoBehaviour {
	public bool het_item = false;
	public GameObject item;
	public GameObject enemyOnBrick;
	public GameObject namOnBrick;
	
	public void TriggerHead()
	{
		if(item != null && !het_item){
			PriraDor.SoundManager.ItemShow();
			Instantiate(item, transform.position + new Vector3(0, GetComponent<BoxCollider2D>().size.y, 0), Quaternion.identity);
			het_item = true;
		}
		else{
			PriraDor.SoundManager.Not_Trigger_Brick();
		}
	}
}
