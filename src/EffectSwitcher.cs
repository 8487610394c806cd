/*
 * Plays one clip, chosen at random from choices, on the target AudioSource when the object wakes.
 * choices must not be empty.
 */
using UnityEngine;

public class EffectSwitcher : MonoBehaviour
{
    public AudioSource target;
    public AudioClip[] choices;

    private void Awake()
    {
        target.clip = choices[Random.Range(0, choices.Length)];
        target.Play();
    }
}
