/*
 * Plays short sounds through a fixed pool of five child AudioSources so several effects can sound
 * at once, and swaps the background track after a loss. Each play call takes the first source that
 * is not playing and sets its clip, its volume from xmGameSettings.AudioVolume and its loop flag.
 * StopPlay frees the first source playing a given clip. The pool is built in Awake, so play calls
 * made earlier find an empty list and do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Audio, SE をコントロールするクラス
public class xmAudioManager : MonoBehaviour
{

    public static xmAudioManager instance;
    private AudioSource backgroundM;
    // AudioSource が複数あるのは Sound 同士が排他しないようにするため
    private int maxAudioSources = 5;
    private List<AudioSource> audioSourceList = new List<AudioSource>();

    void Awake()
    {
        // The first manager to wake becomes instance, but every manager still builds its own pool.
        if (instance == null)
        {
            instance = this;
   
        }
        Init();
        backgroundM = this.GetComponentInChildren<AudioSource>();
    }

    void Init()
    {
        for (int i=0; i < maxAudioSources; i++)
        {
            // Each pooled source lives on its own child object placed at the world origin.
            GameObject go = new GameObject("audioSource" + i);
            go.transform.parent = this.transform;
            go.transform.position = Vector3.zero;
            AudioSource source = go.AddComponent<AudioSource>();
            source.maxDistance = 1000.0f;
            source.minDistance = 20.0f;
            audioSourceList.Add(source);
        }
    }

    public void PlayClip(AudioClip clip)
    {
        // If all five sources are busy, the clip is dropped without any message.
        for( int i=0; i < audioSourceList.Count; ++i )
        {
            if( !audioSourceList[i].isPlaying )
            {
                audioSourceList[i].clip = clip;
                audioSourceList[i].volume = xmGameSettings.AudioVolume;
                audioSourceList[i].loop = false;
                audioSourceList[i].Play();
                break;
            }
        }
    }

    public void PlayClipWithVol(AudioClip clip, float Volume)
    {
        for (int i = 0; i < audioSourceList.Count; ++i)
        {
            if (!audioSourceList[i].isPlaying)
            {
                audioSourceList[i].clip = clip;
                // The given volume scales the global one; for example, a global 0.8 with 0.5 given
                // plays at 0.4.
                audioSourceList[i].volume = xmGameSettings.AudioVolume*Volume;
                audioSourceList[i].loop = false;
                audioSourceList[i].Play();
                break;
            }
        }
    }

    public void PlayClip(AudioClip clip, bool loop)
    {
        for (int i = 0; i < audioSourceList.Count; ++i)
        {
            if (!audioSourceList[i].isPlaying)
            {
                audioSourceList[i].volume = xmGameSettings.AudioVolume;
                audioSourceList[i].clip = clip;
                audioSourceList[i].loop = loop;
                audioSourceList[i].Play();
                break;
            }
        }
    }
   
    public void StopPlay(AudioClip clip)
    {
        if( audioSourceList.Count > 0 )
        {
            for( int i=0; i < audioSourceList.Count; ++i )
            {
                // Only the first matching source stops; if the same clip plays on two sources, a
                // second call is needed.
                if( audioSourceList[i].isPlaying && audioSourceList[i].clip == clip )
                {
                    audioSourceList[i].Stop();
                    // Clearing clip and loop leaves the source idle and ready for the next play
                    // call.
                    audioSourceList[i].clip = null;
                    audioSourceList[i].loop = false;
                    break;
                }
            }
        }
    }

    public void ChangeBg()
    {
        StartCoroutine(GameFail());
    }

    /// <summary>
    /// Plays the clip loaded from Resources as "dead" on the background source, waits its full
    /// length, then switches to "NightForest".
    /// </summary>
    IEnumerator GameFail()
    {
        Debug.Log("ChangeAudio");
        backgroundM.clip = Resources.Load("dead") as AudioClip;
        backgroundM.Play();
        yield return new WaitForSeconds(backgroundM.clip.length);
        backgroundM.clip = Resources.Load("NightForest") as AudioClip;
        backgroundM.Play();
    }

}
