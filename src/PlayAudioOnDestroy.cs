using UnityEngine;

public class PlayAudioOnDestroy : MonoBehaviour
{
    AudioSource auso;
    // Start is called before the first frame update
    void Start()
    {
        auso = GetComponent<AudioSource>();
    }

    public void PlayAudio()
    {
        // Logs on every bullet hit before the sound plays.
        print("hi");
        auso.Play();
    }

    /// <summary>
    /// Only solid collisions play the sound; triggers are ignored.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll){
        if (coll.gameObject.tag == "Bullet"){
            PlayAudio();
        }
    }
}
