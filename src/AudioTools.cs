using UnityEngine;

/// <summary>
/// Music and sounds on two AudioSources of a GameObject kept across scenes. Both switches start
/// from the "Music"/"Sound" PlayerPrefs that GamePauseUI writes ("0" is off).
/// </summary>
public static class AudioTools
{
    private static GameObject root;
    private static AudioSource music;
    private static AudioSource sound;
    private static bool musicOpen;
    private static bool soundOpen;

    private static void Init()
    {
        // Made on first use and again when the scene was cleared.
        if (root != null)
        {
            return;
        }
        root = new GameObject("AudioTools");
        Object.DontDestroyOnLoad(root);
        music = root.AddComponent<AudioSource>();
        sound = root.AddComponent<AudioSource>();
        musicOpen = PlayerPrefs.GetString("Music") != "0";
        soundOpen = PlayerPrefs.GetString("Sound") != "0";
    }

    public static bool BSoundOpen
    {
        get { Init(); return soundOpen; }
        set { Init(); soundOpen = value; }
    }

    /// <summary>
    /// Off stops the music; on plays the last music again.
    /// </summary>
    public static void SetMusic(bool open)
    {
        Init();
        musicOpen = open;
        if (!open)
        {
            music.Stop();
        }
        else if (music.clip != null && !music.isPlaying)
        {
            music.Play();
        }
    }

    public static void PlayMusic(string name, float volume, bool loop)
    {
        Init();
        AudioClip clip = GetClip(name);
        if (clip == null)
        {
            return;
        }
        music.Stop();
        music.clip = clip;
        music.volume = volume;
        music.loop = loop;
        if (musicOpen)
        {
            music.Play();
        }
    }

    public static void PlaySound(string name, float volume = 1f, float pitch = 1f)
    {
        Init();
        if (!soundOpen)
        {
            return;
        }
        AudioClip clip = GetClip(name);
        if (clip == null)
        {
            return;
        }
        sound.pitch = pitch;
        sound.PlayOneShot(clip, volume);
    }

    private static AudioClip GetClip(string name)
    {
        ResourceManager rm = Singleton<ResourceManager>.Instance;
        AudioClip clip = rm.GetResource(name) as AudioClip;
        if (clip == null)
        {
            rm.CreateResource(name, (int resId, object param) => { clip = param as AudioClip; });
        }
        return clip;
    }
}
