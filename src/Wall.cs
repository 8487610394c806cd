/*
 * Models a wall that takes up to lives hits. Each hit spawns a fragment, lerps the wall's color
 * toward the background and sinks it by 0.04. At full damage a Flash coroutine fades the wall out
 * and turns off its collider. Healing raises the wall back by the steps it sank and flashes it in
 * with the collider on. Starting a flash always stops any running Flash first, so two flashes
 * never run at once.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (Collider))]
public class Wall : MonoBehaviour {
    private int lives = 2;

	private int damage;
	private Collider collider;
	private bool isBreakable;
	private GameController gameController;

	static Vector3 damageDown = new Vector3(0, -0.04f, 0);

    // Use this for initialization
    void Start () {
		gameController = FindObjectOfType<GameController> ();
		collider = GetComponent<Collider>();
	}

	public void Damage(int amt) {
		// A hit larger than one counts as a slam and breaks the wall outright.
		if (amt > 1) {
			SpawnOuch ();
			// At damage 0, the slam's SpawnOuch sinks the wall one step (lives - 0 - 1) and this
			// fragment sinks it one more. That makes two steps, the same as two single hits, so
			// HealDamage can undo it.
			if(damage != lives) {
				damage = lives;
				SpawnFrag();
			}
		}
		if (damage < lives) {
			damage += amt;
			SpawnFrag();
		}
	}

	private void SpawnFrag() {
		GameObject g = Instantiate (gameController.GetFragReference ());
		g.transform.rotation = transform.rotation;
		g.transform.position = transform.position;
		g.transform.position = new Vector3 (g.transform.position.x, 0.25f, g.transform.position.z);
		g.GetComponent<Renderer>().material.color = GetComponent<Renderer>().material.color;
		
		// The color factor is 1 - damage/lives. With lives = 2 that gives the midpoint color after
		// one hit and the full background color after two.
		GetComponent<Renderer>().material.color = Color.Lerp(gameController.GetBackgroundColor(), gameController.GetForegroundColor(), 1 - (float)damage / lives);
		transform.Translate(damageDown, Space.World);
		
		if (damage >= lives) {
			WarningFlash();
		}
	}
	
	private void WarningFlash() {
		StopCoroutine ("Flash");
		StartCoroutine ("Flash", true);
	}
	
	public void SpawnOuch() {
		GameObject g = Instantiate (gameController.GetFragReference ());
		g.transform.rotation = transform.rotation;
		g.transform.position = transform.position;
		g.transform.position = new Vector3 (g.transform.position.x, 0.25f, g.transform.position.z);
		g.GetComponent<FlyingWall>().DisableMotion();
		gameController.HandleSlam ();
		
		// The fragment from this call has its motion disabled.
		transform.Translate(damageDown * Mathf.Max(0, lives - damage - 1), Space.World);
	}
	
	public IEnumerator Flash(bool die = true) {
		float time = 0.8f;
		Color cached;
		if (die) {
			// A breaking wall flashes from its one-hit color toward the background. A healed wall
			// flashes from white toward the foreground.
			cached = Color.Lerp(gameController.GetBackgroundColor(), gameController.GetForegroundColor(), 1f / lives);
		} else {
			cached = Color.white;
		}
		Color target;
		if (die) {
			target = gameController.GetBackgroundColor ();
		} else {
			target = gameController.GetForegroundColor();
		}
		while (time > 0) {
			time -= Time.deltaTime;
			GetComponent<Renderer>().material.color = Color.Lerp(target, cached, (1 - Mathf.Cos (Mathf.PI * time) * 1.2f) % 1);
			if(die) {
				if(time < 0.3f) {
					// The collider goes off only in the last 0.3 s of a breaking flash.
					collider.enabled = false;
				}
			}
			else
			{
				collider.enabled = true;
			}
			yield return null;
		}
		GetComponent<Renderer>().material.color = target;
	}
	
	public bool HealDamage(bool forceHeal = false) {
		if (!forceHeal && damage == 0)
			return false;
		
		// Raises the wall by 0.04 per point of damage, undoing the sinking from SpawnFrag and
		// SpawnOuch.
		transform.Translate(damageDown * (-damage), Space.World);
		damage = 0;
		StopCoroutine ("Flash");
		AudioManager.Instance.PlaceSoundOn (transform, AudioManager.Instance.wallRestored);
		if (collider != null) {
			collider.enabled = true;
		}
		StartCoroutine ("Flash", false);
		return true;
	}
	
	public bool FullHealDamage(bool forceHeal = false) {
		// Only a fully broken wall is healed here unless forceHeal is set.
		if (forceHeal || damage >= lives)
			return HealDamage (forceHeal);
		return false;
	}
}
