/*
 * Moves the shot along x by 8 × normalizedHorizontalSpeed units a scaled second; on touching a
 * live enemy, it kills it the head-hit way and vanishes.
 */
using UnityEngine;

public class BulletPlayer_Controller : MonoBehaviour {
	public float normalizedHorizontalSpeed;
	
	void Update () {
		transform.localPosition = new Vector3(transform.localPosition.x + normalizedHorizontalSpeed * 8f * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		EnemyController enemy = col.GetComponent<EnemyController>();
		if(enemy != null && !enemy.enemyDie){
			enemy.EnemyDie_TriggerHead();
			Destroy(gameObject);
		}
	}
}
