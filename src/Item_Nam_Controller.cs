/*
 * Slides along x at normalizedHorizontalSpeed units a scaled second; the change method reverses
 * the direction, and a speed of zero keeps it still.
 */
using UnityEngine;

public class Item_Nam_Controller : MonoBehaviour {
	public float normalizedHorizontalSpeed;
	
	void Update () {
		transform.localPosition = new Vector3(transform.localPosition.x + normalizedHorizontalSpeed * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
	}
	
	public void Change_normalizedHorizontalSpeed()
	{
		normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
	}
}
