/*
 * A shared sound source. The first instance to wake becomes AudioManager.audio, which other
 * scripts such as the archer call. Every method plays or stops clips on one AudioSource. Screaming
 * loops through the static scream flag: while it is set, Update replays peopleScreaming whenever
 * the source falls silent.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{

    public static AudioManager audio = null;
    public AudioClip RadioSound;
    public AudioClip peopleScreaming;
    public AudioClip enemyFiring;
    public AudioClip enemyDieSound;
    public AudioClip blastSound;
    public static bool scream ;
    
    public AudioSource source;


    // Use this for initialization
    private void Awake()
    {
        // Later instances leave the first one in place as the shared reference.
        if (AudioManager.audio == null)
        {
            AudioManager.audio = this;
        }
    }
    void Start()
    {
        scream = false;
        source = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {
        // The scream starts only when nothing is playing on the source, and repeats after each
        // finish.
        if (scream && !source.isPlaying)
        {
            source.PlayOneShot(peopleScreaming);
            
        }

    }
    public void PeopleScreamingSoundPlay()
    {
        scream = true;
    }
    public void DontScream()
    {
        scream = false;
    }
    public void EnemyFireSoundPlay()
    {
        source.PlayOneShot(enemyFiring);
    }
    public void RadioSoundPlay()
    {
        source.PlayOneShot(RadioSound);
    }
    public  void EnemyDying()
    {
        source.PlayOneShot(enemyDieSound);
    }
    public void BlastSoundPlay()
    {
        source.PlayOneShot(blastSound);
    }
    public void stop()
    {
        // This stops all sound on the source. If scream is still set, the screaming restarts on
        // the next frame.
        source.Stop();
    }
    public void PlayOnce(AudioClip clip)
    {
        source.PlayOneShot(clip);
    }
}
