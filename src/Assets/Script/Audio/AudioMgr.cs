/*
 * Plays background music and sound effects from clips under Resources/Music, each on its own
 * AudioSource that is created on first use on a new object kept across scene loads. The stored
 * volumes bkValue and soundValue are applied when a clip plays and are pushed to an existing
 * source when changed, so a volume set before anything plays still takes effect later.
 */
using UnityEngine;

/// <summary>
/// 音乐音效管理器
/// </summary>
public class AudioMgr : SingletonBase<AudioMgr>
{
    public float bkValue = 1;
    public float soundValue = 1;
    private AudioSource bkMusic;
    private AudioSource sound;

    /// <summary>
    /// 循环播放背景音乐
    /// </summary>
    public void PlayBKMusic(string name)
    {
        if (!bkMusic)
        {
            bkMusic = NewSource("BKMusic");
        }
        bkMusic.clip = Resources.Load<AudioClip>("Music/" + name);
        bkMusic.loop = true;
        bkMusic.volume = bkValue;
        bkMusic.Play();
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlaySound(string name, bool isLoop)
    {
        if (!sound)
        {
            sound = NewSource("Sound");
        }
        AudioClip clip = Resources.Load<AudioClip>("Music/" + name);
        sound.volume = soundValue;
        if (isLoop)
        {
            sound.clip = clip;
            sound.loop = true;
            sound.Play();
        }
        else
        {
            // PlayOneShot leaves a looping clip on the same source playing, and the one-shot uses
            // that source's volume.
            sound.PlayOneShot(clip);
        }
    }

    public void ChangeBKValue(float v)
    {
        bkValue = v;
        if (bkMusic)
        {
            bkMusic.volume = v;
        }
    }

    public void ChangeSoundValue(float v)
    {
        soundValue = v;
        if (sound)
        {
            sound.volume = v;
        }
    }

    private AudioSource NewSource(string name)
    {
        GameObject obj = new GameObject(name);
        Object.DontDestroyOnLoad(obj);
        return obj.AddComponent<AudioSource>();
    }
}
