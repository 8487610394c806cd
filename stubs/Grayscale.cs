// Stand-in for Grayscale, the camera image effect that PlayerController enables by name at a death.
// Nothing is drawn here: enabled is what turns the picture grey.
using UnityEngine;

public class Grayscale : MonoBehaviour { }
