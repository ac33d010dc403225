/*
 * Gives a GameObject a named list of clips set in the Inspector and plays them by name through the
 * shared xmAudioManager. Every method resolves the name with GetClip and does nothing when no
 * entry matches. The delayed overload waits in a coroutine and only then looks up the clip.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class AudioObject
{
    public string m_Name;
    public AudioClip m_Clip;
}

public class xmAudioCtrl : MonoBehaviour
{
    [SerializeField]
    public AudioObject[] audioClips;

    // play sound instantly
    public void PlaySound(string clipName)
    {
        AudioClip clip = GetClip(clipName);
        if (clip != null && xmAudioManager.instance != null)
        {
            xmAudioManager.instance.PlayClip(clip);
        }
    }

    public void PlaySoundWithVol(string clipName, float Volume)
    {
        AudioClip clip = GetClip(clipName);
        if (clip != null && xmAudioManager.instance != null)
        {
            // The given Volume is passed on as a factor of the global volume.
            xmAudioManager.instance.PlayClipWithVol(clip, Volume);
        }
    }

    // play sound after waitTime seconds
    public void PlaySound(string clipName, float waitTime)
    {
        StartCoroutine(playSound(clipName, waitTime));
    }
    IEnumerator playSound(string clipName, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        AudioClip clip = GetClip(clipName);
        if (clip != null)
        {
            xmAudioManager.instance.PlayClip(clip);
        }
    }

    // play sound constantly until StopPlay
    public void PlaySound(string clipName, bool loop)
    {
        AudioClip clip = GetClip(clipName);
        if (clip != null)
        {
            // A looping clip keeps its pooled source busy until StopSound is called with the same
            // name.
            xmAudioManager.instance.PlayClip(clip, loop);
        }
    }

    public void StopSound(string clipName)
    {
        AudioClip clip = GetClip(clipName);
        if (clip != null)
        {
            xmAudioManager.instance.StopPlay(clip);
        }
    }

    private AudioClip GetClip(string clipName)
    {
        // Linear search that returns the first entry whose name matches exactly, case included;
        // any later entries with the same name are never reached.
        foreach (AudioObject ao in audioClips)
        {
            if (string.Compare(clipName, ao.m_Name) == 0)
            {
                return ao.m_Clip;
            }
        }
        return null;
    }
}
