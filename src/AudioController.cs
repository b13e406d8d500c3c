/*
 * A singleton that survives scene loads and gives each Sound entry its own AudioSource. It looks
 * sounds up by name for music and for effects. After the first track has started, every music
 * request fades the current track out over fadeDuratiuon seconds and the new one in, through a
 * coroutine that swaps musicPlaying. The stored volumes are applied to effects each time one
 * plays, and to music on fade-in or on change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class AudioController : MonoBehaviour
{
    public Sound[] sounds;

    public static AudioController instance;

    private float fadeDuratiuon = 1f;
    private float musicVolume = 1f;
    private float sfxVolume = 1f;

    private bool isMusicPlaying;
    private Sound musicPlaying;

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        } else
        {
            // A second instance destroys its own GameObject and returns before it creates any
            // sources, so only the first instance configures audio.
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        foreach(Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    private void Start()
    {
        PlayMusic("Theme_Entry");
    }

    public void PlayMusic(string name)
    {
        // isMusicPlaying is never cleared, so once a track has started, every later request goes
        // through the fade.
        if (isMusicPlaying) { StartCoroutine(FadeMusic(name)); return; }
        isMusicPlaying = true;
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogError("Sound Error");
            return;
        }
        instance.musicPlaying = s;
        s.source.Play();
    }

    public void PlaySFX(string name)
    {
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogError("Sound Error");
            return;
        }
        // sfxVolume replaces the per-sound volume that was set in Awake.
        s.source.volume = sfxVolume;
        s.source.Play();
    }

    private IEnumerator FadeMusic(string name)
    {
        float time = 0;
        float startVol = instance.musicPlaying.source.volume;

        do {
            time += Time.deltaTime;
            // The volume is interpolated by time over fadeDuratiuon. With a 1 s fade, it is
            // halfway from startVol to 0 at 0.5 s. On the last frame the ratio may pass 1, and
            // Lerp clamps it to 0.
            instance.musicPlaying.source.volume = Mathf.Lerp(startVol, 0, time / fadeDuratiuon);
            yield return null;
        } while (time < fadeDuratiuon);
        instance.musicPlaying.source.Stop();
        isMusicPlaying = true;
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogError("Sound Error");
            yield break;
        }
        instance.musicPlaying = s;
        s.source.Play();
        time = 0;
        do
        {
            time += Time.deltaTime;
            // The fade-in target is musicVolume, not the volume stored on the Sound.
            s.source.volume = Mathf.Lerp(0, musicVolume, time / fadeDuratiuon);
            yield return null;
        } while (time < fadeDuratiuon);
    }


    public void ChangeMusicVolume(float value)
    {
        musicVolume = value;
        // Applies at once to the track now playing. Later tracks reach this level when they fade
        // in.
        instance.musicPlaying.source.volume = value;
    }

    public void ChangeSFXVolume(float value)
    {
        sfxVolume = value;
    }

}
