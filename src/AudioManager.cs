/*
 * Keeps a single scene-wide sound player that other scripts reach through Instance. It spawns a
 * copy of the soundEmitter prefab on a target and plays one clip picked at random from a given
 * set. The first instance to run Awake is kept, and any later one destroys its own GameObject.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{

    private static AudioManager _instance;

    public static AudioManager Instance { get { return _instance; } }

    public GameObject soundEmitter;

    public AudioClip[] wallRestored;
    public AudioClip[] playerDash;


    private void Awake()
    {
        // Only the first instance registers itself, so Instance keeps pointing at it.
        if (_instance != null)
        { Debug.LogError("There is already another audio manager in the scene! Destroying self"); Destroy(gameObject); return; }
        _instance = this;
    }

    public void PlaceSoundOn(Transform target, AudioClip[] choices)
    {

        // The prefab must carry an AudioSource, because the code reads it without a null check.
        GameObject temp = Instantiate(soundEmitter);
        // Parenting at local zero keeps the sound on the target as it moves.
        temp.transform.parent = target;
        temp.transform.localPosition = Vector3.zero;
        AudioSource source = temp.GetComponent<AudioSource>();

        // The int overload of Random.Range excludes its upper bound, so any index is valid;
        // choices must not be empty.
        source.clip = choices[Random.Range(0, choices.Length)];
        source.Play();

    }
}
