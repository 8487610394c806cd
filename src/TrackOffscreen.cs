using UnityEngine;

public class TrackOffscreen : MonoBehaviour {
    public Transform toTrack;
    private float minX, maxX, minZ, maxZ;
	// Use this for initialization
	void Start () {
        minX = UIScaler.leftRect.x;
        maxX = UIScaler.rightRect.x;
        minZ = UIScaler.bottomRect.x;
        maxZ = UIScaler.topRect.x;
    }
	
	// Update is called once per frame
	void Update () {
        // After LookAt, a 90° turn about x makes the local up axis, not forward, point at toTrack.
        transform.LookAt(toTrack);
        transform.Rotate(90, 0, 0);
	}
}
