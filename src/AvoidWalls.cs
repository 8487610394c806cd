/*
 * Turns the object 180° about its local z axis on any collision, whatever it hit.
 */
using UnityEngine;

public class AvoidWalls : MonoBehaviour
{
    private void OnCollisionEnter()
    {
        transform.Rotate(new Vector3(0, 0, 180));
    }
}
