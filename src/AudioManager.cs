using UnityEngine;

public class AudioManager : MonoBehaviour
{
    AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Plays whatever clip the AudioSource on this object holds; Start must have run first.
    /// </summary>
    public void PlayDeathSound()
        {
            audioSource.Play();
        }
}
