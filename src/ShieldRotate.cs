using UnityEngine;
using PriraDor;
public class ShieldRotate : MonoBehaviour {

    /// <summary>
    /// Direction picks the sign of speed in Start; it is read only once.
    /// </summary>
    public TypeRotate typeRotate;
    Transform trans_Cache;
    int speed;
	void Start () {
        trans_Cache = transform;

        if (typeRotate == TypeRotate.ROTATE_LEFT)
        {
            speed = -86; //ko biet tai sao ko ngoan
        }
        else
        {
            speed = 86; 
        }       
    }

	void Update () {
        // Scaled by deltaTime so speed is degrees per second about the z axis; at 60 fps, -86
        // gives about -1.4 degrees per frame.
        trans_Cache.Rotate(0, 0, speed * Time.deltaTime);
	}
}
