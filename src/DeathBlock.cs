/*
 * Moves a pooled saw hazard: it appears at a random free spot, grows from flat to full height, and
 * slides on until a pool manager takes it back. Each non-player collision turns it 90° about y.
 * The static speed and the EnemyManager counters are shared with every other saw.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeathBlock : MonoBehaviour
{
    void Start()
    {
    }

    /// <summary>
    /// All saws share this speed. EnemyManager.Reset sets it to -2 and adds 0.8 at each level
    /// clear.
    /// </summary>
    public static float speed = 1;

    public void Respawn()
    {
        transform.parent = null;
        // Random.Range(0, 4) returns 0 to 3, so the heading turns by 0, 90, 180 or 270 degrees.
        transform.eulerAngles = new Vector3(90 , transform.eulerAngles.y + 90f * Random.Range(0, 4)  , 0);
        transform.position = UIScaler.FindSpaceInBounds(avoidPlayer: true, extraLarge: true);
        // The height is pinned to 0.1 whatever y the spot finder returned.
        transform.position = new Vector3(transform.position.x, 0.1f, transform.position.z );

        // With reverse set, Crush grows the saw from flat to full size instead of flattening it.
        StartCoroutine(Crush(true));

    }

    void Update()
    {
        transform.Translate(transform.forward * Time.deltaTime * speed);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (!collision.gameObject.CompareTag("Player"))
        {
            transform.eulerAngles = new Vector3(90, transform.eulerAngles.y + 90, 0);
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        if (!collision.gameObject.CompareTag("Player"))
        {
            // While contact lasts, this runs on every physics step, so the saw keeps turning until
            // it is free.
            transform.eulerAngles = new Vector3(90, transform.eulerAngles.y + 90, 0);  
        }
    }

    /// <summary>
    /// With reverse, progress starts at 0.999 and falls by 1.9 × 1.3 ≈ 2.47 per second. Y scale is
    /// 0.57 × (1 − progress): 0.285 at progress 0.5 and 0.57 once it reaches 0. The loop ends when
    /// progress drops below 0, after about 0.4 s.
    /// </summary>
    IEnumerator Crush(bool reverse = true)
    {
        float modifier = 1;
        float progress = 0;

        if (reverse) { modifier = -1.3f; progress = 0.999f; }
        while (progress < 1 && progress >= 0)
        {
            progress += Time.deltaTime * 1.9f * modifier;
            Mathf.Max(progress, 0);
            transform.localScale = new Vector3(0.57f, 0.57f * Mathf.Clamp01(1 - progress), 0.57f);
            if (progress == 0) { progress--; }
            yield return null;
        }
    }

    public void Despawn()
    {
        // Stopping coroutines first keeps a grow animation from changing the scale after the saw
        // goes back to the pool.
        StopAllCoroutines();

        // Confetti appears only for a saw that is active when it is removed.
        if (gameObject.active)
        {
            PoolManager.SpawnConfetti(transform.position);
        }
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        transform.position = Vector3.zero;
        transform.parent = PoolManager.GetPoolTransform();

        // These shared counters drive EnemyManager's saw top-up and its level-clear check.
        EnemyManager.sawsAlive--;
        EnemyManager.enemiesKilled++;
        gameObject.SetActive(false);

    }
}
