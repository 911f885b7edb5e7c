/*
 * Both deaths share the enemyDie flag, so only the first hit of either kind counts. Each plays its
 * sound, adds 100 points with a label through MainScene, and destroys the object half a second
 * later.
 */
using UnityEngine;

/// <summary>
/// Dies once, stomped or hit from below, and is removed shortly after.
/// </summary>
public class EnemyController : MonoBehaviour {
	public bool enemyDie = false;
	
	public void EnemyDie(bool isLeft)
	{
		if(enemyDie){
			return;
		}
		enemyDie = true;
		PriraDor.SoundManager.EnemyDie();
		MainScene.Instance.InstanceTextScore(100, transform.position);
		float scaleX = Mathf.Abs(transform.localScale.x);
		// Sets the sign of the x scale from isLeft, whatever the sign was before.
		transform.localScale = new Vector3(isLeft ? -scaleX : scaleX, transform.localScale.y, transform.localScale.z);
		Destroy(gameObject, 0.5f);
	}
	
	public void EnemyDie_TriggerHead()
	{
		if(enemyDie){
			return;
		}
		enemyDie = true;
		PriraDor.SoundManager.EnemyFly_Die();
		MainScene.Instance.InstanceTextScore(100, transform.position);
		transform.localScale = new Vector3(transform.localScale.x, -Mathf.Abs(transform.localScale.y), transform.localScale.z);
		Destroy(gameObject, 0.5f);
	}
}
