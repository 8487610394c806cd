/*
 * Runs the level loop. When enemiesAlive reaches zero, it repairs walls once, raises the level and
 * both speeds, then spawns the next wave as soon as the player stops moving. Static counters
 * shared with DeathBlock and other scripts control how many saws exist and when a power-up is
 * added. Reset must run before the first spawn so that the counters and speeds start fresh.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public static int enemiesKilled = 0;
    public static int enemiesAlive = 0;

    public static int requiredSaws = 0;
    public static int sawsAlive = 0;

    public static int powerupsSpawned = 0;
    public static int powerupsSkipped = 0;

    private int currentLevel = 1;
    /// <summary>
    /// This flag makes the level-clear step run once per cleared wave, and SpawnLevel clears it
    /// again.
    /// </summary>
    private bool repairedWalls =false;

    private PlayerController player;

    public Material invincible;

    void Start()
    {
        Reset();
        player = FindObjectOfType<PlayerController>();
        SpawnLevel();
    }

    public static void Reset()
    {
        Squishy.speed = 1;
        enemiesKilled = 0;
        enemiesAlive = 0;
        requiredSaws = 0;
        sawsAlive = 0;
        powerupsSpawned = 0;
        powerupsSkipped = 0;
        DeathBlock.speed = -2;

        
    }

    // Update is called once per frame
    void Update()
    {
        if(enemiesAlive == 0)
        {
            if (!repairedWalls)
            {
                RepairWalls();

                currentLevel++;

                FindObjectOfType<UIManager>().DisplayLevel(currentLevel);

                DeathBlock.speed += 0.8f;
                Squishy.speed += 1f;

                repairedWalls = true;
            }
            

            // Spawning waits for the player to stop, so this check runs every frame until then.
            if (!player.isMoving())
            {
                SpawnLevel();
            }
        }
    }

    void SpawnLevel()
    {
        
        UIScaler.ClearAvoidance();

        // SpawnCountFor returns at least 4, so lastSpawned is set before the power-up branch reads
        // it.
        Squishy lastSpawned = null; 
        for(int i = 0; i < SpawnCountFor(currentLevel) ; i++)
        {
            lastSpawned = PoolManager.GetEnemy();
            lastSpawned.Respawn(dof:0);

            enemiesAlive++;
        }

        if(currentLevel >= 4)
        {
            // Levels 4, 7, 10 and so on each add one required saw, up to 4.
            if((currentLevel - 1) % 3 == 0 && requiredSaws < 4) { requiredSaws++; }
        }

        // A power-up needs at least one live saw, and powerupsSpawned must not be greater than
        // powerupsSkipped. Waves skipped while the player is not invincible raise powerupsSkipped
        // toward that bar.
        if (sawsAlive >= 1 && powerupsSpawned <= powerupsSkipped)
        {
            // The shared invincible material takes the enemy's current colour before PowerUp
            // starts cycling it.
            invincible.color = lastSpawned.gameObject.GetComponent<Renderer>().material.color;
            lastSpawned.gameObject.AddComponent<PowerUp>().invincible = invincible;
            powerupsSpawned++;
            powerupsSkipped = 0;
        }
        else if (!player.Invincible)
        {
            powerupsSkipped++;
        }

        if (requiredSaws > sawsAlive)
        {
            // New saws are added until sawsAlive equals requiredSaws.
            do
            {

               

                DeathBlock saw = PoolManager.GetSaw();
                saw.Respawn();

                sawsAlive++;

                

            } while (sawsAlive < requiredSaws);

           

        }

        repairedWalls = false;
        
    }

    public static void RepairWalls(bool fully = false)
    {

        if (fully)
        {
            Wall[] walls = FindObjectsOfType<Wall>();
            foreach (Wall w in walls)
            {
                w.HealDamage(false);
            }
        }
        else
        {
            int iterations = 0;
            Wall[] walls = FindObjectsOfType<Wall>();
            bool healed;

            // The step (k + iterations) % 4 visits all four indices. Starting at k = 2, the order
            // is 2, 3, 1, 0.
            int k = Random.Range(0, 4);
            
            do
            {
                k = (k + iterations) % 4;
                iterations++;
                // The first pass tries FullHealDamage on walls in that order and stops at the
                // first one that returns true.
                healed = walls[k].FullHealDamage(false);
            } while (!healed && iterations < walls.Length);

            
            // If no wall took a full heal, a second pass calls HealDamage in a new random order
            // until one returns true.
            if(!healed)
            {
                iterations = 0;
                k = Random.Range(0, 4);
                do
                {
                    k = (k + iterations) % 4;
                    iterations++;
                } while (!walls[k].HealDamage(false) && iterations < walls.Length);
            }
           
        }

        

    }

    public static void RepairAllWalls()
    {
        Wall[] walls = FindObjectsOfType<Wall>();

        // One wall is chosen at random from indices 0 to 3 and fully healed.
        int k = Random.Range(0, 4);

        walls[k].FullHealDamage(true);
    }

    private int SpawnCountFor(int level)
    {
        // Level 1 spawns 4 enemies, levels 2–3 spawn 5, levels 4–5 spawn 6, and after that it is 4
        // + level/2 (level 6 gives 7, level 8 gives 8).
        if(level > 5) { return 4 + (level / 2); }

        if (level > 3) { return 6; }
        
        if(level > 1) { return 5; }

        return 4;

    }
}
