/*
 * Drives the in-game HUD and the game-over screen from one per-frame Update. Before the static
 * started flag is set, it only pulses the tap prompt. After that it runs the countdown timer,
 * which kills the player at zero, and fades the combo, level and wall notices whose timers are set
 * by DisplayCombo, DisplayLevel and AddSecond. Once the player is dead, Update calls GameOverUI
 * every frame. GameOverUI reveals the results on a timeline that DisplayDeath restarts, and
 * DisplayDeath also saves the best score and gems and reports them through SocialManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {
    public Text text;
    private PlayerController player;
    public Text click;
    public Text combo;
    public Text jumps;
    public Text level;
    public Text boostNotify;
    public Text heading;
    public Text killCount;
    public Text deathReason;
    public Text again;
    public Text best;
    public Text credits;
    public Text enemyCount;
    public Image enemyIcon;
    public Button leaderboard;
    public Button achievement;
    public SocialManagerInterface socialManagerInterface;
    /// <summary>
    /// Seconds left on the countdown. It is clamped to 0–40 and the player dies once it reaches 0.4
    /// or less.
    /// </summary>
    float timeValue = 15;
    float promptDelay = 2;
    /// <summary>
    /// Starts at 3.2, above the 2.5 cutoff, so the level banner stays hidden until DisplayLevel
    /// resets this to 0.
    /// </summary>
    float levelDisplay = 3.2f;
    /// <summary>
    /// Seconds since DisplayDeath. It drives the staggered reveal in GameOverUI.
    /// </summary>
    float gameOverTime = 0;
    RectTransform bounds;

    public static bool started = false;
    bool begun = false;
    float comboTimer;
    float baseLevelPos;
    float boostVal;
    float wallTimer;
    float wallTimer2;
	Color baseTimerColor;
    Color againColor;

    // Use this for initialization
    void Start () {
        player = FindObjectOfType<PlayerController>();

        baseLevelPos = level.transform.position.y;
        // Parks the level banner 200 units above its home position; Update slides it down from
        // there.
        level.transform.position = new Vector3(level.transform.position.x, baseLevelPos + 200, level.transform.position.z);

		baseTimerColor = text.color;
        bounds = GetComponent<RectTransform>();
    }
	
	// Update is called once per frame
	void Update () {
		if (player.isDead()) {
			GameOverUI();
		}
		else
		{
            if (!started)
            {
                // The prompt phase falls by one per three seconds and wraps into [0,1). For
                // example, -0.01 becomes 0.99, so the pulse repeats every 3 s with alpha
                // sin(πp)/1.8, peaking near 0.56.
                promptDelay -= (Time.deltaTime/3);                

                if (promptDelay < 1)
                {
                    promptDelay = (promptDelay + 1) % 1;

                    click.color = Color.Lerp(new Color(255, 255, 255, 0), Color.white, Mathf.Sin(promptDelay* Mathf.PI) / 1.8f);
                }
            }

            else
            {
                if (!begun)
                {
                    // Runs only on the first frame after the game starts.
                    FindObjectOfType<GameController>().ShakeCamera(Random.Range(0, 360), 15);
                    begun = true;
                }
                if (levelDisplay < 2.5f)
                {
                    if (wallTimer2 > 0)
                    {
                        wallTimer2 -= Time.deltaTime;
                        jumps.color = Color.Lerp(new Color(255, 255, 255, 0), Color.white, wallTimer2/2);
                    }
                    else
                    {
                        jumps.color = new Color(255, 255, 255, 0);
                    }
                    // The banner lerp uses levelDisplay*2, so it reaches its home position after
                    // about 0.36 s (0.5/1.4). It stays there until levelDisplay passes 2.5, about
                    // 1.8 s after DisplayLevel, and is then moved back up.
                    levelDisplay += Time.deltaTime * 1.4f;                    
                    level.transform.position = new Vector3(level.transform.position.x, Mathf.Lerp(baseLevelPos + 200, baseLevelPos, levelDisplay * 2), level.transform.position.z);
                }
                else
                {
                    level.transform.position = new Vector3(level.transform.position.x, baseLevelPos + 200, level.transform.position.z);
                }

                if (!player.isDead())
                {
                    click.color = Color.clear;
                    // The clock runs 1% faster than real time.
                    timeValue -= Time.deltaTime * 1.01f;
                    timeValue = Mathf.Clamp(timeValue, 0, 40);
                    // Ending at 0.4 rather than 0 means the player dies when the "F0" display
                    // first reads 0.
                    if (timeValue <= 0.4f)
                    {
                        text.color = Color.Lerp(new Color(255, 255, 255, 0), Color.white, 0.8f);
                        player.deathReason = "ran out of time";
                        player.Die(true);
                    }                    
                    // The text still holds last frame's value, so this fires when the rounded
                    // number changes inside (0.5, 3.5). This covers the switch to 3, 2 and 1, and
                    // also the jump after AddSecond. Each firing plays a tick and flashes the
                    // timer.
                    if (timeValue < 3.5f && timeValue > 0.5f && text.text != timeValue.ToString("F0"))
                    {
                        boostVal = 0.6f;
                        GameObject a = Instantiate(Resources.Load("SoundEmitter", typeof(GameObject))) as GameObject;
                        AudioSource s = a.GetComponent<AudioSource>();
                        s.clip = Resources.Load("tick") as AudioClip;
                        s.Play();
                        s.volume = 0.5f;
                        a.transform.position = transform.position;
                    }

                    text.text = timeValue.ToString("F0");
                }

				if (comboTimer > 0) {
					// Drains at half speed, so DisplayCombo's 0.85 keeps the combo text up for 1.7
					// s.
					comboTimer -= Time.deltaTime / 2;
					combo.enabled = true;
				} else {
					combo.enabled = false;
				}
				if (boostVal > 0) {
					boostVal -= Time.deltaTime;
					// boostVal*2 starts at 1.2, which the lerp clamps, so the timer shows pure
					// white and then fades back to its base color over 0.6 s.
					text.color = Color.Lerp(baseTimerColor, Color.white, boostVal * 2);
				}

                if (wallTimer > 0)
                {
                    wallTimer -= Time.deltaTime;
                    // The alpha starts at 0.8 (1.6/2) and fades to zero as the timer set by
                    // DisplayCombo runs out.
                    boostNotify.color = Color.Lerp(new Color(255, 255, 255, 0), Color.white, wallTimer/2);
                }
                else
                {
                    boostNotify.color = new Color(255, 255, 255, 0);
                }
            }
		}
	}

	public void GameOverUI() {
		if (Input.GetMouseButtonUp (0)) {
			// A click before 1.65 s skips straight to the full reveal. A later click reloads the
			// scene unless a social screen was just opened.
			if (gameOverTime < 1.65f) {
				gameOverTime = 1.65f;
			} else if (!socialManagerInterface.blockLoading) {
				Application.LoadLevel(Application.loadedLevel);
			}
		}

		// Every reveal threshold is checked against the same clock each frame, so a skip to 1.65
		// shows everything in the same call.
		gameOverTime += Time.deltaTime;
		if (gameOverTime > 0.15f) {
			killCount.enabled = true;
		}
		if (gameOverTime > 0.56f) {
			deathReason.enabled = true;
		}
		if (gameOverTime > 1.3f) {
			again.enabled = true;
			best.enabled = true;
			leaderboard.interactable = true;
			achievement.interactable = true;

			enemyCount.enabled = true;
			enemyIcon.enabled = true;
		}
		if (gameOverTime > 1.5f) {
			enemyCount.enabled = true;
			enemyIcon.enabled = true;
		}

		if (gameOverTime > 1.6f) {
			leaderboard.interactable = true;
		}
		if (gameOverTime > 1.65f) {
            credits.enabled = true;
		}
	}

	public void DisplayDeath() {
		text.enabled = false;
		click.enabled = false;
		combo.enabled = false;
		jumps.enabled = false;
		level.enabled = false;
        boostNotify.enabled = false;

        againColor = again.color;

		heading.enabled = true;
		// EnemyManager.enemiesKilled is the score shown, saved, submitted and added to gems.
		killCount.text = "" + EnemyManager.enemiesKilled;
		deathReason.text = "you " + player.deathReason + ".";

		// Only a higher kill count overwrites the stored best.
		if (EnemyManager.enemiesKilled > PlayerPrefs.GetInt ("Score", 0)) {
			PlayerPrefs.SetInt ("Score", EnemyManager.enemiesKilled);
		}
		socialManagerInterface.SubmitScore (SocialManager.Leaderboard.BEST_SCORE, EnemyManager.enemiesKilled);
		best.text = "best: " + PlayerPrefs.GetInt ("Score");

		int gems = PlayerPrefs.GetInt ("Gems", 0) + EnemyManager.enemiesKilled;
		// Milestone achievements need an exact kill count. For example, 15 kills earns only
		// GOT_15, while 20 kills earns only GOT_15_PLUS.
		switch (EnemyManager.enemiesKilled) {
			case 15: SocialManager.Instance.GetAchievement (SocialManager.Achievement.GOT_15); break;
			case 30: SocialManager.Instance.GetAchievement (SocialManager.Achievement.GOT_30); break;
			case 45: SocialManager.Instance.GetAchievement (SocialManager.Achievement.GOT_45); break;
			case 60: SocialManager.Instance.GetAchievement (SocialManager.Achievement.GOT_60); break;
			case 75: SocialManager.Instance.GetAchievement (SocialManager.Achievement.GOT_75); break;
			case 90: SocialManager.Instance.GetAchievement (SocialManager.Achievement.GOT_90); break;
		}
		if (EnemyManager.enemiesKilled > 15) {
			SocialManager.Instance.GetAchievement (SocialManager.Achievement.GOT_15_PLUS);
			if (EnemyManager.enemiesKilled > 90) {
				SocialManager.Instance.GetAchievement (SocialManager.Achievement.GOT_90_PLUS);
			}
		}
		enemyCount.text = gems.ToString ();
		// Places the icon left of the right-aligned gem count: half the panel width, minus the
		// text width, minus a fifth of the icon width.
		enemyIcon.rectTransform.localPosition = new Vector3 (bounds.rect.width / 2 - enemyCount.preferredWidth - enemyIcon.preferredWidth / 5, enemyIcon.rectTransform.localPosition.y, 0);
		PlayerPrefs.SetInt ("Gems", gems);
		
		PlayerPrefs.Save ();
		// Restarts the GameOverUI reveal timeline from zero.
		gameOverTime = 0;
	}

	public void DisplayCombo(int amt) {
		combo.text = amt + "x combo!";
		comboTimer = 0.85f;
        EnemyManager.RepairWalls(false);
        // Starts the 1.6 s fade of the boostNotify text.
        wallTimer = 1.6f;
	}
	public void DisplayLevel(int amt) {
        // Level 1 shows no banner and grants no bonus second.
        if (amt > 1)
        {
            level.text = "Level " + amt;
            levelDisplay = 0;
            AddSecond();
            wallTimer2 = 1.6f;
        }
	}

	public void AddSecond(bool padding = true) {
        boostVal = 0.6f;
        // Rounds the remaining time up and then adds one. For example, 4.3 becomes 6.2 with
        // padding and shows "6"; without padding it becomes 6.0.
        timeValue = Mathf.Ceil(timeValue) + 1 + (padding ? 0.2f : 0);
	}
}
