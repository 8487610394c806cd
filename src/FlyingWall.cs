/*
 * Moves a wall fragment sideways along its local x axis for half a second and then destroys it.
 * DisableMotion reverses the movement at four times the speed and fades its colour toward the
 * background.
 */
using UnityEngine;

public class FlyingWall : MonoBehaviour
{
    bool fadeOut = false;
    Vector3 target;
    GameController gameController;

    float timeUntilDeath = 0.5f;
    float speed = 7;



    void Start()
    {
        gameController = FindObjectOfType<GameController>();
        // Near the centre line (|x| < 1) the sign of z sets the direction, with z > 0 giving -1;
        // elsewhere the sign of x does.
        int adjustment = Mathf.Abs(transform.position.x) < 1 ? 0: transform.position.x > 0 ? 1 : -1;
        if (adjustment == 0) { adjustment = transform.position.z > 0 ? -1 : 1; }
        
        target = new Vector3(adjustment, 0, 0);

        if (fadeOut) { target = -target * 4; }

    }

    void Update()
    {
        timeUntilDeath -= Time.deltaTime;

        if (fadeOut)
        {
            // A second subtraction makes the timer run twice as fast while fading.
            timeUntilDeath -= Time.deltaTime;
            // The lerp factor is 1 − 2 × timeUntilDeath, so at 0.25 s left the colour is halfway
            // to the background.
            GetComponent<Renderer>().material.color = Color.Lerp(Color.white, gameController.GetBackgroundColor(), 1 - timeUntilDeath * 2);
        }

        transform.Translate(target * speed * Time.deltaTime);

        if(timeUntilDeath <= 0)
        {
            Destroy(gameObject);
        }
    }

    public void DisableMotion()
    {
        target = target * -4;
        fadeOut = true;
    }
}
