/*
 * Lays out the play area's four edge walls and their overlays at the camera's viewport edges when
 * the scene starts. It stores their positions in static fields that other classes read. Start must
 * run before FindSpaceInBounds, which needs both the cached player and those edge positions.
 * FindSpaceInBounds picks random spots inside the edges, away from the player, from earlier spots
 * and from DeathBlocks. It records each spot it picks until ClearAvoidance empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof (Camera))]
public class UIScaler : MonoBehaviour {
	private Camera c;

	public GameObject nearSide;
	public GameObject farSide;
	public GameObject nearSideOverlay;
	public GameObject farSideOverlay;

	[HideInInspector]
	public static float xLimit;
	[HideInInspector]
	public static float yLimit;

	public static Vector3 topRect;
	public static Vector3 bottomRect;
	public static Vector3 leftRect;
	public static Vector3 rightRect;

	public static float xBound;
	public static float zBoundTop;
	public static float zBoundBot;
    /// <summary>
    /// Every spot FindSpaceInBounds has handed out since the last ClearAvoidance call.
    /// </summary>
    public static List<Vector3> locationsToAvoid = new List<Vector3>();
    /// <summary>
    /// Found by the "Player" tag. FindSpaceInBounds reads its position on each call.
    /// </summary>
    public static Transform cachedPlayer;
    
	[HideInInspector]
	public void Start () {
		c = GetComponent<Camera>();
		RecomputeBounds();
        cachedPlayer = GameObject.FindGameObjectWithTag("Player").transform;
    }

	void Update () {
    }

	private void RecomputeBounds() {
		// An empty object that only parents the generated walls and overlays.
		Transform tBounds = new GameObject().transform;

		bool IsPortrait = (Screen.height > Screen.width);

		// In portrait, top and bottom are pushed outward (viewport 0.99 and 0.01) and left and
		// right inward (0.02 and 0.98). In landscape the offsets are reversed.
		float outset = IsPortrait ? 0.005f : -0.005f;
		float highEdge = 0.985f;

		float middle = 0.5f;
		float lowEdge = 0.015f;

		xLimit = lowEdge + outset;
		yLimit = highEdge - outset;

		//Top
		GameObject top = Instantiate (nearSide);
		top.transform.position = c.ViewportToWorldPoint (new Vector3 (middle, highEdge + outset, 0));
		top.transform.eulerAngles = new Vector3 (0, 90, 0);

		// Moves one unit along the object's own down axis, because Translate uses local space by
		// default.
		top.transform.Translate (Vector2.down);

		top.transform.parent = tBounds;
		// The z bounds sit 8 units past the top and bottom walls.
		zBoundTop = top.transform.position.z + 8;
		topRect = top.transform.position;

		//Bottom
		GameObject bottom = Instantiate (farSide);
		bottom.transform.position = c.ViewportToWorldPoint (new Vector3 (middle, lowEdge - outset, 0));
		bottom.transform.eulerAngles = new Vector3 (0, 90, 0);

		bottom.transform.Translate (Vector2.down);

		bottom.transform.parent = tBounds;
		zBoundBot = bottom.transform.position.z - 8;
		bottomRect = bottom.transform.position;

		//Right
		GameObject right = Instantiate (farSide);
		right.transform.position = c.ViewportToWorldPoint (new Vector3 (highEdge - outset, middle, 0));
		right.transform.Translate (Vector2.down);
		// Caps the right wall at x = 5, and the left wall below at -5, so wide screens do not
		// spread the side walls further. The overlays are left uncapped.
		right.transform.position = new Vector3 (Mathf.Min (right.transform.position.x, 5), right.transform.position.y, right.transform.position.z);
		right.transform.parent = tBounds;
		// xBound comes from the right wall only.
		xBound = right.transform.position.x + 8;
		rightRect = right.transform.position;

		//Left
		GameObject left = Instantiate (nearSide);
		left.transform.position = c.ViewportToWorldPoint (new Vector3 (lowEdge + outset, middle, 0));
		left.transform.Translate (Vector2.down);
		left.transform.position = new Vector3 (Mathf.Max (left.transform.position.x, -5), left.transform.position.y, left.transform.position.z);
		left.transform.parent = tBounds;
		leftRect = left.transform.position;

		//Backgrounds
		//Right
		GameObject rightBG = Instantiate (farSideOverlay);
		rightBG.transform.position = c.ViewportToWorldPoint (new Vector3 (highEdge - outset, middle, 0));
		rightBG.transform.Translate (Vector2.down);
		rightBG.transform.parent = tBounds;
		
		//Left
		GameObject leftBG = Instantiate (nearSideOverlay);
		leftBG.transform.position = c.ViewportToWorldPoint (new Vector3 (lowEdge + outset, middle, 0));
		leftBG.transform.Translate (Vector2.down);
		leftBG.transform.parent = tBounds;
		
		//Top
		GameObject topBG = Instantiate (nearSideOverlay);
		topBG.transform.position = c.ViewportToWorldPoint (new Vector3 (middle, highEdge + outset, 0));
		topBG.transform.eulerAngles = new Vector3 (0, 90, 0);
		topBG.transform.Translate (Vector2.down);
		topBG.transform.parent = tBounds;
		
		//Bottom
		GameObject bottomBG = Instantiate (farSideOverlay);
		bottomBG.transform.position = c.ViewportToWorldPoint (new Vector3 (middle, lowEdge - outset, 0));
		bottomBG.transform.eulerAngles = new Vector3 (0, 90, 0);
		bottomBG.transform.Translate (Vector2.down);
		bottomBG.transform.parent = tBounds;
	}
    
    /// <summary>
    /// Returns a random point at y = 0, at least 0.5 units from the player, or 3.5 when extraLarge
    /// is set. Both values are inset by 0.5 from the edge walls. The point is added to
    /// locationsToAvoid before returning.
    /// </summary>
    public static Vector3 FindSpaceInBounds(bool avoidPlayer = false, bool extraLarge = false)
    {
        Vector3 playerPos = cachedPlayer.position;

        Vector3 ret;

        float minDist = 0.5f;
        if (extraLarge)
        {
            minDist = 3.5f;
        }
        float avoidLocationsBy = 1.3f;
        float padding = 0.5f;

        int iterations = 0;
        do
        {
            do
            {
                // From the fourth draw on, the clearance shrinks by 0.2 per draw: 1.1, 0.9 and so
                // on. By the tenth draw it is below zero and any point passes, so the outer loop
                // cannot run forever.
                if (iterations >= 3)
                {
                    avoidLocationsBy -= 0.2f;
                }

                float z = Random.Range(bottomRect.z + padding, topRect.z - padding);
                float x = Random.Range(leftRect.x + padding, rightRect.x - padding);
                ret = new Vector3(x, 0, z);

                iterations++;
            } while (Vector3.Distance(playerPos, ret) < minDist);
        } while (!extraLarge && !AvoidsLocations(ret, avoidLocationsBy));

        locationsToAvoid.Add(ret);
        return ret;
    }    

    /// <summary>
    /// Returns false if pos is closer than sa to any recorded spot or to any DeathBlock in the
    /// scene. The DeathBlocks are searched afresh on each call.
    /// </summary>
    public static bool AvoidsLocations (Vector3 pos, float sa)
    {
        foreach (Vector3 v in locationsToAvoid)
        {
            if (Vector3.Distance(v, pos) < sa)
            {
                return false;
            }
        }

        foreach (DeathBlock d in FindObjectsOfType<DeathBlock>())
        {
            if (Vector3.Distance(d.transform.position, pos) < sa)
            {
                return false;
            }
        }

        return true;
    }
    public static void ClearAvoidance ()
    {
        // Replaces the list rather than clearing it.
        locationsToAvoid = new List<Vector3>();
    }
}
