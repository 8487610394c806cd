/*
 * Copies prefab references from the inspector into statics in Start, so the static spawn methods
 * work without an instance and only after that Start. Enemies and saws are reused by reactivating
 * an inactive instance found under the pool transform; new prefabs are instantiated only when none
 * is found.
 */
using UnityEngine;

public class PoolManager : MonoBehaviour {

	public static Transform poolTransform;
	public GameObject enemyPrefab;
	public GameObject particles;
	public GameObject confetti;
	public GameObject buzzSaw;

	public static GameObject sParticles;
	public static GameObject sEnemy;
	public static GameObject sBuzzsaw;
	public static GameObject sConfetti;

	void Start () {
		poolTransform = transform;
		sParticles = particles;
		sEnemy = enemyPrefab;
		sBuzzsaw = buzzSaw;
		sConfetti = confetti;
	}

	public static Transform GetPoolTransform() {
		return poolTransform;
	}

	public static void SpawnParticles(Vector3 position)
	{
		GameObject particles = Instantiate(sParticles);
		particles.transform.position = position;
	}
	
	public static void SpawnConfetti(Vector3 position)
	{
		GameObject particles = Instantiate(sConfetti);
		particles.transform.position = position;
	}

	public static Squishy GetEnemy() {
		// The true argument includes inactive children, which is how despawned enemies parked
		// under the pool are found.
		if(poolTransform.GetComponentInChildren<Squishy>(true) != null) {
			Squishy gotEnemy = poolTransform.GetComponentInChildren<Squishy>(true);
			gotEnemy.gameObject.SetActive(true);
			return gotEnemy;
		} else {
			GameObject spawnedEnemy = Instantiate(sEnemy);
			return spawnedEnemy.GetComponentInChildren<Squishy>();
		}
	}

	public static DeathBlock GetSaw() {
		if(poolTransform.GetComponentInChildren<DeathBlock>(true) != null) {
			DeathBlock gotBuzzSaw = poolTransform.GetComponentInChildren<DeathBlock>(true);
			gotBuzzSaw.gameObject.SetActive(true);
			return gotBuzzSaw;
		} else {
			GameObject spawnedBuzzSaw = Instantiate(sBuzzsaw);
			return spawnedBuzzSaw.GetComponent<DeathBlock>();
		}
	}
}
