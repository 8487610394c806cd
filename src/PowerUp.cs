/*
 * Marks an enemy as a power-up while it stays enabled. It raises the enemy's wobble rate, swaps in
 * the shared invincible material and retags the enemy. It cycles that material's colour every
 * frame and puts the old material and tag back when disabled.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour
{
    private Color newColor;
    private float speed;
    public Material invincible;
    private Material oldMaterial;

    private void Start()
    {
        GetComponent<Squishy>().wobbleRate += 2;
        oldMaterial = GetComponent<Renderer>().material;
        GetComponent<Renderer>().material = invincible;
        gameObject.tag = "PowerUp";
        newColor = invincible.color;
        speed = 160;
    }

    void Update()
    {
        // A small rotation about all three axes, 160 degrees per second each, is applied to the
        // colour treated as a four-component vector, so its RGB values keep cycling.
        Matrix4x4 rotation = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(Time.deltaTime * speed, Time.deltaTime * speed, Time.deltaTime * speed), Vector3.one);

        newColor = rotation * newColor;
        // Every object using the invincible material sees this colour, pulled 25% toward black.
        invincible.color = Color.Lerp(newColor, Color.black, 0.25f);
    }

    private void OnDisable()
    {
        gameObject.tag = "Enemy";
        GetComponent<Renderer>().material = oldMaterial;
        // The component removes itself, so a reused enemy comes back plain.
        Destroy(this);
    }
}
