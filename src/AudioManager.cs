using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Sound
{
    // For what
    public AudioName Name;

    // Music or SFX?
    public SoundType Type;

    // We use custom clip instead of Audio Source inspector
    public AudioClip SoundFile;

    // Turn this on if you want playback loopable
    public bool isLoop;

    // For controling pitch and volume
    [Range(0.0f, 1.0f)]
    public float Volume;

    [Range(-3f, 3f)]
    public float Pitch;

    // Lower Priority
    // Higher Importance
    [Range(0f, 255f)]
    public int Priority;
    
    // Generate via call AddComponent
    // We dont do it through SerializeField
    // because it may produce many bugs
    [HideInInspector]
    public AudioSource Source;
}

/// <summary>
/// Each Sound gets its own AudioSource in Start, so no play or mute call works before Start has
/// run.
/// </summary>
public class AudioManager : MonoBehaviour
{
    [SerializeField] List<Sound> Sounds;

    // Set mute SFX to toggle button in pause
    private bool isMuteSFX;
    public bool SetMuteSFX { 
        get { 
            return isMuteSFX;
        }

        // Muting stops every playing SFX source; unmuting restarts nothing, so effects resume only
        // when PlaySFX is called again.
        set { 
            // Assign back to Mute
            isMuteSFX = value;
            if (isMuteSFX)
            {
                // Loop through To Stop Sound
                foreach(Sound Item in Sounds)
                {
                    if (Item.Type == SoundType.SFX)
                    {
                        Item.Source.Stop();
                    }
                }
            }
        }
    }

    private bool isMuteMusic;
    public bool SetMuteMusic
    {
        get
        {
            return isMuteMusic;
        }

        // Unmuting music restarts only MainTheme, even if another music track was playing before
        // the mute.
        set
        {
            // Assign back to Mute
            isMuteMusic = value;
            if (isMuteMusic)
            {
                // Loop through To Stop Music
                foreach (Sound Item in Sounds)
                {
                    if (Item.Type == SoundType.Music)
                    {
                        Item.Source.Stop();
                    }
                }
            }
            else
            {
                // Get Main Theme
                Sound mainTheme = Sounds.Find(n => n.Name == AudioName.MainTheme);
                if (mainTheme != null)
                {
                    // We only play the main theme
                    mainTheme.Source.Play();
                }
            }
        }
    }

    /// <summary>
    /// Add Source and play sound through name
    /// </summary>
    void Start()
    {
        // Sources are added at runtime from the list, so list order and entries fix which clip
        // each source holds.
        foreach (Sound s in Sounds)
        {
            s.Source = gameObject.AddComponent<AudioSource>();
            s.Source.clip = s.SoundFile;
            s.Source.loop = s.isLoop;
            s.Source.volume = s.Volume;
            s.Source.pitch = s.Pitch;
            s.Source.priority = s.Priority;
        }
    }

    public void PlayMusic(AudioName _Name)
    {
        // Names are matched with Find, so with duplicate names only the first entry is ever
        // played.
        Sound s = Sounds.Find(n => n.Name == _Name);
        if(!isMuteMusic)
        {
            if (s != null)
            {
                s.Source.Play();
            }
        }
    }

    public void PlaySFX(AudioName _Name)
    {
        Sound s = Sounds.Find(n => n.Name == _Name);
        if (!isMuteSFX)
        {
            if (s != null)
            {
                s.Source.Play();
            }
        }
        
    }

    public void StopSound(AudioName _Name)
    {
        Sound s = Sounds.Find(n => n.Name == _Name);

        if (s != null)
        {
            if (s.Source.isPlaying)
            {
                s.Source.Stop();
            }
        }
    }

}
