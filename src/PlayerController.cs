/*
 * Moves the player in dashes across the XZ plane. A click, or a single touch handled by
 * WaitForAim, gives an angle that AimLine turns into a velocity and an aim line, and FixedUpdate
 * keeps pushing along that direction while moving. Collisions add combos on enemies and power-ups,
 * kill on hazards unless invincible, and end a dash against a wall, where jumpPower is spent as
 * damage and reset. Leaving the UIScaler bounds or hitting a hazard calls Die, which shows the
 * death UI and deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(LineRenderer))]
[RequireComponent(typeof(Rigidbody))]
public class PlayerController : MonoBehaviour {

	public GameObject deathParticles;
	Camera mainCam;

	private LineRenderer line;
	private float lineAlpha;
	private GameController gameController;
	private bool moving;
	private float minLineAlpha = 0.2f;
	private Vector3 targetPosition;
	private Vector3 queuedPosition;
	private new Rigidbody rigidbody;
	private float speed = 3;
	private Transform lastWall;
	private Vector3 prevPos = Vector3.zero;
	private Vector3 lastPos;
	private float takeoffAngle;
	private float acceleration = 1;
	[HideInInspector]
	public string deathReason;

	private int jumpPower;
	private int maxJumps = 2;

	private int currentCombo;
	[HideInInspector]
	private bool dead;
	private bool nextFrameKinematic;

	public bool Invincible {
		get { return invincible; }
	}
	private bool invincible;

	public Material playerColor;
	private bool coroutineRunning;

	private void Start () {
		mainCam = FindObjectOfType<Camera>();
		Vector3 viewportPosition = mainCam.ViewportToWorldPoint(new Vector3(transform.position.x, transform.position.z, 0));
		transform.position = new Vector3(viewportPosition.x, transform.position.y, viewportPosition.z);

		line = GetComponent<LineRenderer>();
		gameController = FindObjectOfType<GameController>();
		rigidbody = GetComponent<Rigidbody>();
	}

	public bool isMoving()
	{
		return moving;
	}

	public bool isDead() 
	{
		return dead;
	}

	/// <summary>
	/// Returns the index in Input.touches of the touch with this fingerId, or -1 once that finger
	/// is no longer reported.
	/// </summary>
	int idToTouch(int id)
    {
		int index;
		for (index = 0; index < Input.touches.Length; index++)
			if (Input.touches[index].fingerId == id)
				break;
		if (index == Input.touches.Length)
			return -1;
		return index;
	}

	/// <summary>
	/// Tracks the first touch frame by frame until it ends or disappears. A touch that strays more
	/// than Screen.width / 8 from its start (135 px on a 1080-wide screen, by integer division)
	/// counts as a drag. A drag aims from the touch start, and a tap aims from the player's screen
	/// position.
	/// </summary>
	IEnumerator WaitForAim ()
	{
		coroutineRunning = true;
		int id = Input.touches[0].fingerId;
		Vector2 startPos = Input.touches[0].position;
		float stationaryDeltaTimeMax = 0f;
		float deltaTime = 0f;
		bool isTap = true;
		int touch;
		while (true)
		{
			touch = idToTouch(id);
			if (touch == -1)
				break;
			if (Input.touches[touch].phase == TouchPhase.Ended)
				break;
			if (Input.touches[touch].phase == TouchPhase.Stationary)
			{
				deltaTime += Time.deltaTime;
				if (deltaTime <= stationaryDeltaTimeMax)
					break;
			}
			else
			{
				if (Vector3.Distance(startPos, Input.touches[touch].position) > Screen.width / 8)
					isTap = false;
			}
			yield return null;
		}
		float angle = 0f;
		Vector3 playerPosition;
		if (isTap)
        {
			playerPosition = mainCam.WorldToScreenPoint(transform.position);
        }
		else
        {
			playerPosition = new Vector3(startPos.x, startPos.y, 0);
        }
		angle = Mathf.Atan2(Input.mousePosition.y - playerPosition.y, Input.mousePosition.x - playerPosition.x);
		AimLine(angle);
		coroutineRunning = false;
	}

	void Update() {
		// jumpPower counts dashes since the last wall landing, so at most maxJumps (2) dashes
		// chain in the air.
		if (Input.GetMouseButtonDown(0) && jumpPower < maxJumps) {
			if (Input.touches.Length == 1)
			{
				StartCoroutine(WaitForAim());
			}
			else
			{
				// Skipped while a touch aim is still pending, so one press cannot dash twice.
				if (!coroutineRunning)
				{
					Vector3 playerPosition = mainCam.WorldToScreenPoint(transform.position);
					AimLine(Mathf.Atan2(Input.mousePosition.y - playerPosition.y, Input.mousePosition.x - playerPosition.x));
				}
			}
		}
		// AimLine sets lineAlpha to 1, and it then drains one unit per second. Lerp clamps t =
		// lineAlpha - 0.5, so the line starts halfway to the foreground color and reaches the
		// background color after 0.5 s. Fading stops at 0.2.
		if(lineAlpha > minLineAlpha) {
			lineAlpha -= Time.deltaTime;
			line.material.color = Color.Lerp(
					gameController.GetBackgroundColor(),
					gameController.GetForegroundColor(),
					-0.5f + lineAlpha);
		}

		if (Mathf.Abs(transform.position.x) > UIScaler.xBound)
			Die();
		if (transform.position.z > UIScaler.zBoundTop)
			Die();
        if (transform.position.z < UIScaler.zBoundBot)
            Die();
    }

	void LateUpdate()
    {
		prevPos = transform.position;
    }

	/// <summary>
	/// Applies a unit force along the aim direction each physics step, mapping aim y to world z.
	/// </summary>
	void FixedUpdate() {
		if(moving) {
			rigidbody.AddForce(new Vector3(targetPosition.x, 0, targetPosition.y).normalized);
			lastPos = transform.position;
		} else {
			// After a dash ends, the first step only sets the flag and the second makes the body
			// kinematic. The body therefore freezes one physics step after stopping.
			if(rigidbody.isKinematic || nextFrameKinematic) {
				rigidbody.isKinematic = true;
				nextFrameKinematic = false;
				rigidbody.velocity = Vector3.zero;
			} else {
				nextFrameKinematic = true;
			}
		}
	}

	/// <summary>
	/// Both enter and stay are routed here, so a contact that was already touching when the state
	/// changed still resolves.
	/// </summary>
	void OnCollisionEnter(Collision c) {
		HandleCollisionStay(c);
	}
	void OnCollisionStay(Collision c) {
		HandleCollisionStay(c);
	}

	private void HandleCollisionStay(Collision c)
    {

		// The third hit in one dash shows the combo, and every hit from the fourth on also adds a
		// second. Wall landings reset the count.
		if(moving && c.gameObject.CompareTag("Enemy")) {
            currentCombo++;
			if (currentCombo > 2)
			{
				gameController.DisplayCombo(currentCombo);
			}
			if (currentCombo > 3)
			{
				gameController.AddSecond();
			}
			c.gameObject.GetComponent<Squishy>().Kill();
			return;
		}
		if(c.gameObject.CompareTag("Hazard")) {
			if (!invincible)
			{
				deathReason = "got popped";
				Die(true);
			}
			else
			{
				c.gameObject.GetComponent<DeathBlock>().Despawn();
			}
			return;
		}
		// Landing needs the aim to point toward the wall's side: a sign product of at least 0.1,
		// e.g. aim x 9 with the wall at x 4 gives 36. Landing also happens when the player is at
		// or past the wall on both axes, or when the player is outside the viewport. && binds
		// tighter than ||, so the two Abs checks form one pair.
		if(moving && c.gameObject.GetComponent<Wall>() != null &&
			(targetPosition.x * c.transform.position.x >= 0.1f ||
			targetPosition.y * c.transform.position.z >= 0.1f ||
			Mathf.Abs(transform.position.x) >= Mathf.Abs(c.transform.position.x) && 
			Mathf.Abs(transform.position.z) >= Mathf.Abs(c.transform.position.z) || 
			Mathf.Abs(Camera.main.WorldToViewportPoint(transform.position).x - 0.5f) > 0.5f ||
              Mathf.Abs(Camera.main.WorldToViewportPoint(transform.position).y - 0.5f) > 0.5f))
		{
			gameController.ShakeCamera(takeoffAngle, acceleration);
			acceleration = 1;
            lastWall = c.transform;
			moving = false;
            currentCombo = 0;
            line.material.color = gameController.GetBackgroundColor();
			line.SetPosition(1, Vector3.zero);
			lineAlpha = 0;
			if (!invincible)
			{
				// Every dash since the last landing adds one to the damage.
				c.gameObject.GetComponent<Wall>().Damage(jumpPower);
			}
			else
			{
				c.gameObject.GetComponent<Wall>().FullHealDamage(true);
			}
			jumpPower = 0;
			rigidbody.velocity = Vector3.zero;
			return;
		}

		if (!dead && moving && c.gameObject.CompareTag("PowerUp"))
		{
			currentCombo++;
			if (currentCombo > 2)
			{
				gameController.DisplayCombo(currentCombo);
			}
			if (currentCombo > 3)
			{
				gameController.AddSecond();
			}
			c.gameObject.GetComponent<Squishy>().Kill();
			DoInvincible();
			return;
		}
	}

	/// <summary>
	/// For 2.6 s, rotates the color's components by deltaTime * 320 degrees about each axis per
	/// frame through a matrix, darkened 25% toward black. In the last 0.7 s it flashes white
	/// whenever ceil(timer * 16) % 4 == 1, e.g. timer 0.55 gives ceil(8.8) = 9. The warning sound
	/// plays once. At the end the color is restored and invincibility is cleared.
	/// </summary>
	IEnumerator AnimateInvincible()
    {
		Color baseColor = playerColor.color;

		yield return null;
		float speed = 320;
		Color newColor = playerColor.color;

		float timer = 2.6f;

		bool warned = false;
		do
		{
			timer -= Time.deltaTime;
			Matrix4x4 mat = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(Time.deltaTime * speed, Time.deltaTime * speed, Time.deltaTime * speed), Vector3.one);
			newColor = mat * newColor;
			playerColor.color = Color.Lerp(newColor, Color.black, 0.25f);

			if (timer < 0.7f)
			{
				if (Mathf.Ceil(timer * 16f) % 4f == 1)
                {
					playerColor.color = Color.white;
                }
				if (timer < 0.7f && !warned)
                {
					warned = true;

					GameObject sound = Instantiate(Resources.Load("SoundEmitter", typeof(GameObject))) as GameObject;
					sound.GetComponent<AudioSource>().clip = Resources.Load("powerup_over") as AudioClip;
					sound.GetComponent<AudioSource>().Play();
					sound.GetComponent<AudioSource>().volume = 0.5f;
					sound.transform.position = transform.position;
				}
            }

			yield return null;
		} while (timer > 0);

		playerColor.color = baseColor;
		invincible = false;
	}

	public void DoInvincible()
    {
		invincible = true;
		GameObject sound = Instantiate(Resources.Load("SoundEmitter", typeof(GameObject))) as GameObject;
		sound.GetComponent<AudioSource>().clip = Resources.Load("powerup") as AudioClip;
		sound.GetComponent<AudioSource>().pitch = 1.5f;
		sound.GetComponent<AudioSource>().Play();
		sound.GetComponent<AudioSource>().volume = 0.5f;
		// Lengthens the emitter's lifetime twice, one second each time, through chained calls.
		sound.GetComponent<DestroyAfterOneSec>().ExtendSecond().ExtendSecond();
		sound.transform.position = transform.position;
		StartCoroutine(AnimateInvincible());
	}

	public void Die(bool delay = false) {
		dead = true;
		GameObject spawnedParticles = Instantiate(deathParticles);
		spawnedParticles.transform.position = transform.position;
		if(delay) {
			// Runs on gameController because deactivating this object below would stop coroutines
			// running on it.
			gameController.StartCoroutine(WaitForGameOver());
		} else {
			deathReason = "flew away";
			(mainCam.gameObject.GetComponent("Grayscale") as MonoBehaviour).enabled = true;
			FindObjectOfType<UIManager>().DisplayDeath();
		}
		gameObject.SetActive(false);
	}

	IEnumerator WaitForGameOver() {
		float timeWaited = 0f;
		while(timeWaited < 0.4f) {
			timeWaited += Time.deltaTime;
			yield return null;
		}
		(mainCam.gameObject.GetComponent("Grayscale") as MonoBehaviour).enabled = true;
		FindObjectOfType<UIManager>().DisplayDeath();
	}

	void Respawn() {
	}

	/// <summary>
	/// targetPosition is a 9-unit vector at the aim angle. Speed scales with jumpPower^1.3. The
	/// first dash gives 9 * 3 * 1 = 27, and the second gives 9 * 3 * 2.46 ≈ 66 with acceleration 1.
	/// The dash sound plays only on the second dash.
	/// </summary>
	void AimLine(float angle) {
		rigidbody.isKinematic = false;
		jumpPower++;
		if (jumpPower > 1)
		{
			AudioManager.Instance.PlaceSoundOn(transform, AudioManager.Instance.playerDash);
		}
		rigidbody.velocity = Vector3.zero;
		moving = true;
		UIManager.started = true;
		lineAlpha = 1;
		targetPosition = new Vector3(Mathf.Cos(angle) * 9, Mathf.Sin(angle) * 9, 0);
		line.SetPosition(1, targetPosition);
		rigidbody.velocity = new Vector3(targetPosition.x, 0, targetPosition.y) * speed * acceleration * Mathf.Pow(jumpPower, 1.3f);
	}

	void QueueNextLine() {
	}

	/// <summary>
	/// Near the last wall's axis, snaps angles exactly onto it. For a rotated wall, 150–180° snaps
	/// to 180° and 0–30° snaps to 0; for other walls, 60–90° snaps to 90°. For example, 0.4 rad
	/// (about 23°) becomes 0. The result is kept as takeoffAngle for the camera shake.
	/// </summary>
	float SmartcastAngle(float angle) {
		if (lastWall != null) {
			if(lastWall.eulerAngles.y != 0) {
				if(angle * Mathf.Rad2Deg < 180 && angle * Mathf.Rad2Deg > 150)
					angle = Mathf.PI;
				else if(angle * Mathf.Rad2Deg < 30 && angle * Mathf.Rad2Deg > 0)
					angle = 0;
			} else {
				if(angle * Mathf.Rad2Deg < 90 && angle * Mathf.Rad2Deg > 60)
					angle = Mathf.PI / 2f;
			}
		}
		takeoffAngle = angle;
		return angle;
	}
}
