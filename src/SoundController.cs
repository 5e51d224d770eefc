using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One sound group. Sounds are looked up by AudioClip name, and each play uses either a recycled
/// clone or a new clone of a child source.
/// </summary>
public class SoundController : MonoBehaviour
{
    // The same id description needed in SoundManager
    public string id;

    /// <summary>
    /// List of sources for easy access to get one reference of sound
    /// </summary>
    public List<AudioSource>    sources;
    
    /// <summary>
    /// List of idled audios
    /// </summary>
    public List<AudioSource>    availableAudios;
    
    /// <summary>
    /// Playing audios
    /// </summary>
    public List<AudioSource>    playingAudios;

    /// <summary>
    /// Is this stopped?
    /// </summary>
    bool pause;

    /// <summary>
    /// Sorted all sound volumes for rapid access
    /// </summary>
    Dictionary<string, float> volumes = new Dictionary<string, float>();

    /// <summary>
    /// Muliplier for one group
    /// </summary>
    float volumeMult = 1f;

    void Awake()
    {
    }

    /// <summary>
    /// Must run before any play. SoundManager calls it when it registers the controller.
    /// </summary>
    public void Init()
    {
        availableAudios = new List<AudioSource>();
        playingAudios = new List<AudioSource>();

        sources = new List<AudioSource>(GetComponentsInChildren<AudioSource>());
    }

    /// <summary>
    /// Find the specific audio source reference in all sources
    /// </summary>
    /// <param name="id">AudioSource id name</param>
    /// <returns>AudioSource reference</returns>
    AudioSource FindSource(string id)
    {
        for (int i = 0; i < sources.Count; i++)
        {
            // Every child source needs a clip, because the lookup reads clip.name.
            if (sources[i].clip.name == id)
                return sources[i];
        }

        return null;
    }

    /// <summary>
    /// Find an idle source in list of idled audios re-using it
    /// </summary>
    /// <param name="id">AudioSource id name</param>
    /// <returns>Idled AudioSource</returns>
    AudioSource FindAvailableAudio(string id)
    {
        for (int i = availableAudios.Count-1; i >= 0; i--)
        {
            if (availableAudios[i].clip.name == id)
            {
                AudioSource audio = availableAudios[i];
                // Taken out of the idle list so the same source cannot be handed out twice.
                availableAudios.Remove(audio);
                return audio;
            }
        }

        return null;
    }

    /// <summary>
    /// Check is an Src with the same Id is currently playing.
    /// </summary>
    /// <param name="id">AudioSource id name</param>
    /// <returns>Returns the Source if found</returns>
    AudioSource IsPlaying(string id)
    {
        for (int i = playingAudios.Count - 1; i >= 0; i--)
        {
            if (playingAudios[i].clip.name == id)
            {
                return playingAudios[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Creates a new instance from another for be capable to overwrite it with the same sound
    /// </summary>
    /// <param name="source">Source to copy from</param>
    /// <returns>Clone AudioSource</returns>
    AudioSource CreateAudioFromSource(AudioSource source)
    {
        // The child source stays untouched as the template for further clones.
        return Instantiate(source) as AudioSource;
    }

    /// <summary>
    /// Finds the correct audiosource to play depenting on Id name, also asings it's current volume multipliers
    /// </summary>
    /// <param name="id">AudioSource id name</param>
    /// <returns>Ready to play AudioSource</returns>
    AudioSource GetAudioSourceToPlay(string id)
    {
        AudioSource source = null;
        bool createNewAudio = false;

        source = FindAvailableAudio(id);
        if (source == null)
        {
            source = FindSource(id);
            createNewAudio = true;
        }

        if (source == null)
        {
            Debug.LogWarning("Can not play audio: " + id);
            return null;
        }

        if (createNewAudio)
        {
            AudioSource audio = CreateAudioFromSource(source);

            // The base volume is recorded once per id, from the template. Later plays multiply
            // this value, never a clone's current volume, so volumeMult does not compound.
            if (!volumes.ContainsKey(id))
                volumes.Add(id, source.volume);

            // Both paths register the source as playing. Update returns it to the idle list when
            // it stops.
            playingAudios.Add(audio);
            return audio;
        }
        else
        {
            playingAudios.Add(source);
            return source;
        }
    }

    /// <summary>
    /// Plays a sound with Id name 
    /// </summary>
    /// <param name="id">AudioSource id name</param>
    public AudioSource PlaySound(string id, bool loop = false)
    {
        AudioSource source = GetAudioSourceToPlay(id);
        if (source == null)
            return null;

        source.loop = loop;
        // The first play of any id goes through the clone path, so volumes always has this key.
        source.volume = volumes[source.clip.name] * volumeMult;
        source.Play();

        return source;
    }

    /// <summary>
    /// Plays a sound just if it's not playing
    /// </summary>
    public AudioSource PlaySoundOnce(string id, bool loop = false)
    {
        // A sound already playing is returned as is, without restarting it or changing loop.
        AudioSource source = IsPlaying(id);
        if (source != null)
        {
            return source;
        }

        source = GetAudioSourceToPlay(id);
        if (source == null)
            return null;

        source.loop = loop;
        source.volume = volumes[source.clip.name] * volumeMult;
        source.Play();

        return source;
    }

    /// <summary>
    /// Sets the volume for all group
    /// </summary>
    /// <param name="vol">Volume Multiplier</param>
    public void SetVolume(float vol)
    {
        volumeMult = vol;

        // Only playing sources are updated. Idle ones get the multiplier when they are next
        // played.
        for (int i = playingAudios.Count - 1; i >= 0; i--)
        {
            playingAudios[i].volume = volumes[playingAudios[i].clip.name] * volumeMult;
        }
    }

    /// <summary>
    /// Stops all audio sources
    /// </summary>
    public void StopAll()
    {
        // Reverse loop, because entries are removed during iteration.
        for (int i = playingAudios.Count - 1; i >= 0; i--)
        {
            playingAudios[i].Stop();
            availableAudios.Add(playingAudios[i]);
            playingAudios.Remove(playingAudios[i]);
        }

        // Clears pause so Update resumes recycling finished sources.
        pause = false;
    }

    /// <summary>
    /// Pause all playing sounds
    /// </summary>
    public void PauseAll()
    {
        // While paused, Update skips recycling. Paused sources report isPlaying false and would
        // otherwise be moved to the idle list.
        pause = true;

        for (int i = playingAudios.Count - 1; i >= 0; i--)
        {
            playingAudios[i].Pause();
        }
    }

    /// <summary>
    /// Resume all playing sounds
    /// </summary>
    public void ResumeAll()
    {
        pause = false;

        for (int i = playingAudios.Count - 1; i >= 0; i--)
        {
            // Play on a paused AudioSource continues from where it was paused.
            playingAudios[i].Play();
            playingAudios[i].volume = volumes[playingAudios[i].clip.name] * volumeMult;
        }
    }

    void Update()
    {
        if (pause)
            return;

        for (int i = playingAudios.Count - 1; i >= 0; i--)
        {
            // Sources that have stopped on their own go back to the idle list for reuse.
            if (!playingAudios[i].isPlaying)
            {
                availableAudios.Add(playingAudios[i]);
                playingAudios.Remove(playingAudios[i]);
            }
        }
    }
}
