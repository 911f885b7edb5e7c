/*
 * Dies at once: a sound, 100 points through MainScene, and removal.
 */
using UnityEngine;

public class EnemyHoaController : MonoBehaviour {
	
	public void EnemyHoa_Die()
	{
		PriraDor.SoundManager.EnemyDie();
		MainScene.Instance.InstanceTextScore(100, transform.position);
		Destroy(gameObject);
	}
}
