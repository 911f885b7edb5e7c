// Stand-in for 2D Toolkit's sprite parts: nothing is drawn; tk2dSpriteAnimator.Play keeps the name
// of the clip it was asked to play in clip, and tk2dSprite holds its sorting order.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string clip;

	public void Play(string name) { clip = name; }
}

public class tk2dSprite : MonoBehaviour
{
	public int SortingOrder;
}
