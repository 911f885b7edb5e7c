using UnityEngine;

/// <summary>
/// Holds no behaviour of its own; it only marks the lose popup object in the scene.
/// </summary>
public class PopupLose : MonoBehaviour {

	// Use this for initialization
	void Start () {
	 }
	
	// Update is called once per frame
	void Update () {

	
	}
}
