/*
 * Music sequencer. It plays clip 0 once, then loops clip 1. Once end is set, it plays clip 2 once
 * if the array does not hold exactly two clips, then fades the volume toward silence.
 */
using UnityEngine;

public class MusicLogic : MonoBehaviour
{
    private AudioSource audioSource;
    public AudioClip[] clip;
    int index = 0;
    bool start;
    public bool end;
    bool ended = false;
    float startVolume;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.clip = clip[index];
        audioSource.Play();
        start = true;
    }

    private void LateUpdate()
    {
        // Once ended is true, this restart no longer runs, so an ending clip plays once and isn't
        // replaced by the loop.
        if (!(audioSource.isPlaying) && start && !ended)
        {
            index = 1;
            audioSource.clip = clip[index];
            audioSource.loop = true;
            audioSource.Play();
        }
        if (end && !ended)
        {
            startVolume = audioSource.volume;
            if(clip.Length != 2)
            {
                audioSource.clip = clip[2];
                audioSource.Play();
                audioSource.loop = false;
            }

            ended = true;
        }
        if (ended)
        {
            // A Lerp toward 0 with factor 0.5·dt multiplies the volume by (1 − 0.5·dt) each frame.
            // At 60 fps that is about 0.8% per frame, which halves the volume roughly every 1.4 s.
            audioSource.volume = Mathf.Lerp(audioSource.volume, 0, .5f * Time.deltaTime);
        }
    }
}
