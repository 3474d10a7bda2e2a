/*
 * Plays effects and background music through this object's AudioSource, starting music track 0
 * when the scene starts.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public AudioClip[] es;
    public AudioClip[] bgm;
    // Use this for initialization
    void Start()
    {
        BGMPlay(0);
    }

    public void ESPlay(int st)
    {
        AudioSource audioS = gameObject.GetComponent<AudioSource>();

        audioS.PlayOneShot(es[st]);
    }

    public void BGMPlay(int st)
    {
        AudioSource audioS = gameObject.GetComponent<AudioSource>();
        audioS.clip = bgm[st];
        // Tracks 0 and 1 loop, and any higher index plays once.
        if (st < 2)
        {
            audioS.loop = true;
        }
        else {
            audioS.loop = false;
        }

        audioS.Play();
    }

}
