using UnityEngine;
using System.Collections;

/// <summary>
/// The flag on the goal's pole; the pole, its parent, stands with its origin at its foot.
/// </summary>
public class CotCoControler : MonoBehaviour {
	
	public void LaCo_MoveDown()
	{
		StartCoroutine(MoveDown());
	}
	
	IEnumerator MoveDown(){
		while(transform.localPosition.y > 0){
			yield return null;
			transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Max(0, transform.localPosition.y - 2f * Time.deltaTime), transform.localPosition.z);
		}
	}
}
