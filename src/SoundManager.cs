using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
    // Singleton
    public static SoundManager instance = null;

    /// <summary>
    /// List of all Controllers for managing
    /// </summary>
    public List<SoundController>    controllers;

	void Awake()
	{
        // Singleton. The last SoundManager to run Awake wins.
        instance = this;

        // Only controllers on active objects in the scene at this moment are registered.
        RegisterControllers();
	}

    /// <summary>
    /// Finds all Controller and puts them in the structure
    /// </summary>
    public void RegisterControllers()
    {
        SoundController[] soundControllers = GameObject.FindObjectsOfType<SoundController>();
        for (int i = 0; i < soundControllers.Length; i++)
        {
            // Appends to the list. Running this again adds duplicates and calls Init again, which
            // resets each controller's idle and playing lists.
            controllers.Add(soundControllers[i]);
            soundControllers[i].Init();
        }
    }

    /// <summary>
    /// Plays a sound from a specific Controller
    /// </summary>
    /// <param name="controllerId">Controller Id</param>
    /// <param name="soundId">Source Id</param>
    public AudioSource PlaySound(string controllerId, string soundId, bool loop = false)
    {
        SoundController controller = null;

        // The loop does not break, so with duplicate ids the last match is used. The same holds
        // for every lookup below.
        for (int i = 0; i < controllers.Count; i++)
        {
            if (controllers[i].id == controllerId)
            {
                controller = controllers[i];
            }
        }

        if (controller == null)
        {
            Debug.LogWarning("SoundController with id: " + controllerId + " not found");
            return null;
        }

        // Returns null when soundId has no matching clip in the group.
        return controller.PlaySound(soundId, loop);
    }

    /// <summary>
    /// Plays once sounds from a specific Controller
    /// </summary>
    /// <param name="controllerId">Controller Id</param>
    /// <param name="soundId">Source Id</param>
    public AudioSource PlaySoundOnce(string controllerId, string soundId, bool loop = false)
    {
        SoundController controller = null;

        for (int i = 0; i < controllers.Count; i++)
        {
            if (controllers[i].id == controllerId)
            {
                controller = controllers[i];
            }
        }

        if (controller == null)
        {
            Debug.LogWarning("SoundController with id: " + controllerId + " not found");
            return null;
        }

        return controller.PlaySoundOnce(soundId, loop);
    }

    /// <summary>
    /// Pauses all sounds in a group
    /// </summary>
    public void Pause(string controllerId)
    {
        SoundController controller = null;

        for (int i = 0; i < controllers.Count; i++)
        {
            if (controllers[i].id == controllerId)
            {
                controller = controllers[i];
            }
        }

        if (controller == null)
        {
            Debug.LogWarning("SoundController with id: " + controllerId + " not found");
            return;
        }

        controller.PauseAll();
    }

    /// <summary>
    /// Resumes all sounds in a group
    /// </summary>
    public void Resume(string controllerId)
    {
        SoundController controller = null;

        for (int i = 0; i < controllers.Count; i++)
        {
            if (controllers[i].id == controllerId)
            {
                controller = controllers[i];
            }
        }

        if (controller == null)
        {
            Debug.LogWarning("SoundController with id: " + controllerId + " not found");
            return;
        }

        controller.ResumeAll();
    }

    /// <summary>
    /// Stops all sounds in a group
    /// </summary>
    public void Stop(string controllerId)
    {
        SoundController controller = null;

        for (int i = 0; i < controllers.Count; i++)
        {
            if (controllers[i].id == controllerId)
            {
                controller = controllers[i];
            }
        }

        if (controller == null)
        {
            Debug.LogWarning("SoundController with id: " + controllerId + " not found");
            return;
        }

        controller.StopAll();
    }

    /// <summary>
    /// Sets the volume for all group
    /// </summary>
    /// <param name="volume">Volume Multiplier</param>
    public void SetVolume(string controllerId, float volume)
    {
        SoundController controller = null;

        for (int i = 0; i < controllers.Count; i++)
        {
            if (controllers[i].id == controllerId)
            {
                controller = controllers[i];
            }
        }

        if (controller == null)
        {
            Debug.LogWarning("SoundController with id: " + controllerId + " not found");
            return;
        }

        // volume multiplies each sound's base volume. A base of 0.8 at 0.75 plays at 0.6.
        controller.SetVolume(volume);
    }
}
