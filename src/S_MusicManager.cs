using UnityEngine;

/// <summary>
/// Plays looping background music on two sources and fades one in while the other fades out.
/// </summary>
public class S_MusicManager : MonoBehaviour {

    public static S_MusicManager S;

    //Not use yet, could let you know how much time you have left playing the music clip
    public float audioTime;

    //Used to playBackground
    public AudioSource as1;
    //Used to playBackground with cross fading
    public AudioSource as2;

    //Parameters just help to let cross-fading working
    private float cflerp;
    private float cfStartTime;
    private float cfDuration;
    private bool isCrossFadingAS1;
    private bool isCrossFadingAS2;

    private void Awake()
    {
        S = this;

        // Both sources are created at runtime, so any values set in the inspector are replaced
        // here.
        as1 = gameObject.AddComponent("AudioSource") as AudioSource;
        as2 = gameObject.AddComponent("AudioSource") as AudioSource;

        //Adding the looping features to the audio source we just added
        as1.loop = true;
        as2.loop = true;
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        //Cross fade back and forth
        if (isCrossFadingAS1)
        {
            if (cflerp < 1)
            {
                // Volume rises in a straight line over the duration; for example, 1 second into a
                // 2 second fade gives 0.5 on the new source and 0.5 on the old one.
                cflerp = Mathf.Clamp01((Time.time - cfStartTime) / cfDuration);
                as1.volume = cflerp;
                as2.volume = 1 - cflerp;
            }
            if (cflerp >= 1)
            {
                // The source that faded out is stopped, which makes it the free one for the next
                // CrossFade.
                as2.Stop();
                isCrossFadingAS1 = false;
            }
        }
        else if (isCrossFadingAS2)
        {
            if (cflerp < 1)
            {
                cflerp = Mathf.Clamp01((Time.time - cfStartTime) / cfDuration);
                as2.volume = cflerp;
                as1.volume = 1 - cflerp;
            }
            if (cflerp >= 1)
            {
                as1.Stop();
                isCrossFadingAS2 = false;
            }
        }
	}

    /// <summary>
    /// The new clip goes on whichever source is idle; if both are playing, as during a fade, the
    /// call only resets the timer and the new song is dropped.
    /// </summary>
    public void CrossFade(AudioClip newSong, float duration)
    {
        //No divided by zero Bug
        if(duration == 0)
            duration= 0.01f;
        cflerp = 0;
        cfDuration = duration;
        cfStartTime = Time.time;
        //Seperate into 2 conditions for swicthing back and forth via playing and crossfading audio
        if (!as1.isPlaying)
        {
            as1.clip = newSong;
            as1.Play();
            isCrossFadingAS1 = true;
        }
        else if (!as2.isPlaying)
        {
            as2.clip = newSong;
            as2.Play();
            isCrossFadingAS2 = true;
        }
    }
    //This is for sounds that should be played only once, give you more control of each AudioSource
    public void PlayShot(AudioClip newSong)
    {
        // Goes through as1 and so uses as1's current volume, which can be partway through a fade.
        as1.PlayOneShot(newSong);
    }

}
