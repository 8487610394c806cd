/*
 * Runs one wobbling enemy that creeps forward. Respawn resets its state, takes its parent out of
 * the pool, grows it back with a reversed Crush and places it in free space. Update drives the
 * wobble: while the wobble swing saturates, movement pauses, and resuming picks a new turn. Kill
 * updates the EnemyManager counters, squashes the enemy and then Despawn returns it to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Squishy : MonoBehaviour {

	private Vector3 idealTarget;
	private Vector3 currentTarget;
    public static float speed = 1f;
	private bool canMove = true;
	private float accelerationBonus = 0.10f;
	private float stunnedPeriod;
	private float wobbleAmount;
	private new Collider collider;
	private new Rigidbody rigidbody;
	private float orientation;
	private float addToOrientation;
	private float defaultDirection;
	[HideInInspector]
	public float wobbleRate;

	private void Start () {
	}
	public void Respawn(int dof = 0) {
		transform.parent.parent = null;
		// Caches the collider and body on first use; Crush needs the collider, so Kill is only
		// valid after Respawn.
		if(collider == null) {
			collider = transform.GetComponent<Collider>();
			rigidbody = GetComponent<Rigidbody>();
		}
		rigidbody.velocity = Vector3.zero;
		wobbleRate = Random.Range(0.5f, 1.2f);

		wobbleAmount = Random.Range(0, Mathf.PI * 2);

		currentTarget = -transform.forward;
		accelerationBonus = 0.10f;
		canMove = true;
		orientation = 0;
		addToOrientation = 0;
		transform.localPosition = Vector3.zero;
		StartCoroutine(Crush(true));
		transform.parent.position = UIScaler.FindSpaceInBounds(true, false);
		int depthOfField;
		if(dof < 2)
			if(dof < 1) {
				depthOfField = 1;
			} else {
				depthOfField = 2;
			}
		else {
			depthOfField = 3;
		}

		defaultDirection = transform.parent.eulerAngles.y;

		RecalculateIdeal();
	}
	void Update () {
		if(addToOrientation > 0) {
			float amt = Time.deltaTime * speed * 6;

			addToOrientation -= amt;
			orientation += amt;
		}
		Wobble();
		if(canMove) {
			// While moving, the bonus grows by (0.01 + 1.1 * bonus) per second, from 0.10 about
			// 0.12 in the first second, capped at 0.25. While paused it decays at 0.25 per second,
			// never below 0.
			accelerationBonus += (0.01f + accelerationBonus * 1.1f) * Time.deltaTime;
			accelerationBonus = Mathf.Min(accelerationBonus, 0.25f);
			transform.Translate(-transform.forward * 0.25f * speed * Time.deltaTime);
		} else {
			accelerationBonus -= 0.25f * Time.deltaTime;
		}
		accelerationBonus = Mathf.Max(0, accelerationBonus);
		transform.Translate(currentTarget * accelerationBonus * Time.deltaTime);

		// Keeps the enemy inside the UIScaler rectangle and on the y = 0 plane.
		transform.position = new Vector3(
			Mathf.Clamp(transform.position.x, UIScaler.leftRect.x, UIScaler.rightRect.x),
			0,
			Mathf.Clamp(transform.position.z, UIScaler.bottomRect.z, UIScaler.topRect.z));
	}

	void FrightenedIdeal() {
	}
	void InstantIdeal() {
		currentTarget = idealTarget;
	}
	void Shocked() {
	}
	private void RecalculateIdeal() {
		// Queues a turn of 100–199 degrees with a random sign. Update drains a positive amount
		// into orientation at 6 * speed per second.
		addToOrientation = Random.Range(100, 200) * (Random.Range(0, 2) * 2 - 1);
		if(Random.Range(0, 2) == 1) {
			orientation += 14 * Mathf.Clamp(Mathf.Sin(wobbleAmount % (Mathf.PI * 2)) * 1.2f, -1, 1);
			wobbleAmount = Random.Range(0, 2) == 0.04f ? 0.08f : Mathf.PI;
		}
	}
	private void Wobble() {
		wobbleAmount += ((speed * 2) * Time.deltaTime + Mathf.Sin((wobbleAmount % Mathf.PI) * 2) / 3 * Time.deltaTime) * wobbleRate;
		// 1.2 * sin is clamped, so the swing saturates at ±1 whenever |sin| ≥ 0.833. For example,
		// sin 0.9 gives 1.08, which clamps to 1. Roll is orientation plus 14 degrees times this
		// value.
		float tempSine = Mathf.Clamp(Mathf.Sin(wobbleAmount % (Mathf.PI * 2)) * 1.2f, -1, 1);
		transform.parent.eulerAngles = new Vector3(90, defaultDirection, orientation + 14 * tempSine);
		if(Mathf.Abs(tempSine) == 1) {
			canMove = false;
		} else {
			if(!canMove) {
				RecalculateIdeal();
			}
			canMove = true;
		}
	}
	void BecomeAlert() {
	}
	public void Kill() {
		EnemyManager.enemiesAlive--;
		EnemyManager.enemiesKilled++;
		PoolManager.SpawnParticles(transform.position);
		StartCoroutine(Crush(false));
	}
	/// <summary>
	/// Forward, disables the collider and flattens y-scale from 0.25 to 0 over about 0.53 s, then
	/// despawns. Reversed, starts at 0.999 with the collider on and grows back at 1.3 times that
	/// rate, ending once progress drops below 0.
	/// </summary>
	IEnumerator Crush(bool reverse = false) {
		float modifier = 1f;
		float progress = 0f;
		collider.enabled = false;
		if(reverse) {
			modifier = -1.3f;
			progress = 0.999f;
			collider.enabled = true;
		}
		while(progress < 1f && progress >= 0f) {
			progress += Time.deltaTime * 1.9f * modifier;
			Mathf.Max(progress, 0);
			transform.localScale = new Vector3(0.25f, 0.25f * Mathf.Clamp01(1 - progress), 0.25f);
			if(progress == 0) {
				progress -= 1;
			}
			yield return null;
		}
		if(!reverse)
			Despawn();
	}
	void BeginNod() {
		StartCoroutine(Nod());
	}
	/// <summary>
	/// Swings the parent's y angle by up to 0.24 degrees along a half sine over 0.66 s.
	/// </summary>
	IEnumerator Nod() {
		float nodProgress = 0f;
		while(nodProgress < 1f) {
			nodProgress += Time.deltaTime / (0.22f * 3f);
			transform.parent.eulerAngles = new Vector3(transform.parent.eulerAngles.x, (0.08f * 3f) * Mathf.Sin(nodProgress * Mathf.PI), transform.parent.eulerAngles.z);
			yield return null;
		}
	}
	void Despawn() {
		StopAllCoroutines();
		gameObject.SetActive(false);
		transform.position = Vector3.zero;
		// Parking the root under the pool is what lets PoolManager.GetEnemy find it again.
		transform.parent.parent = PoolManager.GetPoolTransform();
	}
}
