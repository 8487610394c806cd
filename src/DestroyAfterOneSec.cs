/*
 * Destroys its GameObject after 1.5 seconds of frame time, and ExtendSecond adds one more second
 * each time it is called.
 */
using UnityEngine;

public class DestroyAfterOneSec : MonoBehaviour
{
    float alive;

    void Start()
    {

    }

    void Update()
    {
        alive += Time.deltaTime;
        if(alive >= 1.5f)
        {
            Destroy(gameObject);
        }
    }

    public DestroyAfterOneSec ExtendSecond()
    {
        // Subtracting a second delays destruction by one second, and returning this allows chained
        // calls.
        alive--;
        return this;
    }
}
