/*
 * Plays the game's sounds; Instance is the one in the open scene.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public static AudioController Instance;

    void Awake()
    {
        Instance = this;
    }

    public void SoundbuttonAll()
    {
        GetComponent<AudioSource>().Play();
    }
}
