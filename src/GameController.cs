/*
 * Holds the shared colour materials and drives camera shake and a background flash. ShakeCamera
 * sets the camera offset and strength, Update decays the shake and recentres the camera, and
 * HandleSlam makes a running shake stronger and starts a white flash.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public Material backgroundColor;
    public Material foregroundColor;
    public GameObject camObject;
    public Camera camera;
    public GameObject wallFrag;
    public Material playerColor;

    public float shakeRemaining; 
    private float shakeDivisor = 6;
    private float shakeTime;
    private float flashAmt;
    private Vector3 targetPosition;
    private UIManager ui;
    void Start()
    {
        ui = FindObjectOfType<UIManager>();
        camera = camObject.GetComponent<Camera>();

        playerColor.color = foregroundColor.color;
    }

    public void AddSecond()
    {
        ui.AddSecond();
    }

    void Update()
    {
        if(shakeRemaining > 0)
        {
            shakeTime += Time.deltaTime;

            // Halving the strength and then subtracting frame time makes the shake fade within a
            // few frames. With intensity 1 and dt 0.016, it goes 1 → 0.484 → 0.226.
            shakeRemaining = shakeRemaining / 2;
            shakeRemaining  -= Time.deltaTime;
            shakeRemaining = Mathf.Max(shakeRemaining, 0);

            // The offset scales with the remaining strength, and a random jitter divided by 6 is
            // added.
            camObject.transform.position = new Vector3(targetPosition.x * shakeRemaining + Random.Range(shakeRemaining, -shakeRemaining) / shakeDivisor,
                targetPosition.y,
                targetPosition.z * shakeRemaining + Random.Range(shakeRemaining, -shakeRemaining) / shakeDivisor);

            targetPosition = Vector3.Lerp(targetPosition, Vector3.up, shakeTime * 0.01f);
            if (shakeRemaining <= 0)
            {
                // Once the shake ends, x and z go back to 0 and the height is kept.
                camObject.transform.position = new Vector3( 0, camObject.transform.position.y, 0);
            }
        }

        if(flashAmt > 0)
        {
            camera.backgroundColor = Color.Lerp(backgroundColor.color, Color.white, flashAmt);
            // A flash of 0.2 falls at 0.2 per second, so it fades out in about one second.
            flashAmt -= Time.deltaTime * .2f;
        }
    }

    public void DisplayCombo(int amt)
    {
        ui.DisplayCombo(amt);
    }

    public GameObject GetFragReference()
    {
        return wallFrag;
    }

    public Color GetBackgroundColor()
    {
        return backgroundColor.color;
    }

    public Color GetForegroundColor()
    {
        return foregroundColor.color;
    }

    public void ShakeCamera(float angle, float intensity)
    {
        shakeTime = 0;
        shakeRemaining = intensity;

        float amt = 0.25f;

        // angle is in radians. It sets a 0.25-unit horizontal offset at height 1.
        targetPosition = new Vector3(amt * Mathf.Cos(angle), 1, amt * Mathf.Sin(angle));
        camObject.transform.position = targetPosition;
    }

    public void HandleSlam()
    {
        flashAmt = 0.2f;
        // Multiplying the strength by 8 only matters while a shake is running.
        shakeRemaining *= 8;
    }
}
