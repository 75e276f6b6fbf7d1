/*
 * Plays the game's music and sound effects from AudioSource pools assigned in the Inspector. Awake
 * publishes the singleton, and Start launches a coroutine that layers randomly chosen theme parts
 * across the main theme sources for as long as playMain stays true. Each Play method starts the
 * first idle source of its pool, so overlapping sounds need several sources in a pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameAudioManager : MonoBehaviour
{
    public static GameAudioManager gameAudioManager { get; private set; }
    public List<AudioSource> mainThemeAudioSources;
    public List<AudioSource> successAudioSources;
    public List<AudioSource> missAudioSources;
    public List<AudioSource> throwAudioSources;
    public List<AudioSource> scoreUp;
    public List<AudioSource> eatingAudioSources;
    public List<AudioSource> messageAudioSources;
    public List<AudioSource> angryAudioSources;
    public List<AudioSource> clickAudioSources;

    public List<AudioClip> mainThemeParts = new List<AudioClip>();
    public bool playMain = true;

    void Awake()
    {
        gameAudioManager = this;
    }

    void Start()
    {
        StartCoroutine(PlayMainTheme());
    }

    /// <summary>
    /// The opening needs at least three theme sources and three parts. Parts 0, 1 and 2 start 2
    /// seconds apart and then 2 to 6 whole seconds apart, since the int overload of Random.Range
    /// excludes 7.
    /// </summary>
    IEnumerator PlayMainTheme()
    {
        mainThemeAudioSources[0].clip = mainThemeParts[0];
        mainThemeAudioSources[0].Play();

        yield return new WaitForSeconds(2.0f);

        mainThemeAudioSources[1].clip = mainThemeParts[1];
        mainThemeAudioSources[1].Play();

        yield return new WaitForSeconds(Random.Range(2, 7));

        mainThemeAudioSources[2].clip = mainThemeParts[2];
        mainThemeAudioSources[2].Play();


        // playMain is only read between full passes over the sources, so clearing it ends the loop
        // after the current pass.
        while (playMain)
        {
            foreach (AudioSource audioSource in mainThemeAudioSources)
            {
                if (!audioSource.isPlaying)
                {
                    // Refills an idle source with any theme part; the int Random.Range upper bound
                    // is exclusive, so every index is valid.
                    audioSource.clip = mainThemeParts[Random.Range(0, mainThemeParts.Count)];
                    audioSource.Play();
                }
                // Yielding inside the foreach checks one source per frame, so with three sources
                // each is revisited every third frame.
                yield return null;
            }
        }
        yield return null;
    }



    /// <summary>
    /// When every source in the pool is already playing, nothing is played. The other Play methods
    /// below follow the same rule with their own pools.
    /// </summary>
    public void PlayMiss()
    {
        foreach (AudioSource audioSource in missAudioSources)
        {
            if (!audioSource.isPlaying)
            {
                audioSource.Play();
                break;
            }
        }
    }

    public void PlaySuccess()
    {
        foreach (AudioSource audioSource in successAudioSources)
        {
            if (!audioSource.isPlaying)
            {
                audioSource.Play();
                break;
            }
        }
    }

    public void PlayScore()
    {
        foreach (AudioSource audioSource in scoreUp)
        {
            if (!audioSource.isPlaying)
            {
                audioSource.Play();
                break;
            }
        }
    }

    public void PlayThrow()
    {
        foreach (AudioSource audioSource in throwAudioSources)
        {
            if (!audioSource.isPlaying)
            {
                audioSource.Play();
                break;
            }
        }
    }

    public void PlayEating()
    {
        foreach (AudioSource audioSource in eatingAudioSources)
        {
            if (!audioSource.isPlaying)
            {
                audioSource.Play();
                break;
            }
        }
    }

    public void PlayMessage()
    {
        foreach (AudioSource audioSource in messageAudioSources)
        {
            if (!audioSource.isPlaying)
            {
                audioSource.Play();
                break;
            }
        }
    }

    public void PlayAngry()
    {
        foreach (AudioSource audioSource in angryAudioSources)
        {
            if (!audioSource.isPlaying)
            {
                audioSource.Play();
                break;
            }
        }
    }

    public void PlayAClick()
    {
        foreach (AudioSource audioSource in clickAudioSources)
        {
            if (!audioSource.isPlaying)
            {
                audioSource.Play();
                break;
            }
        }
    }
}
