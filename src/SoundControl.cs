using UnityEngine;

/// <summary>
/// Kept across scenes: plays the sound effects by name on one AudioSource and keeps the sound setting in
/// PlayerPrefs. With the sound off nothing plays.
/// </summary>
public class SoundControl : SingletonMonoBehaviour<SoundControl>
{
    private const string SOUND_CONFIG = "SOUND_CONFIG";

    [SerializeField]
    private AudioClip[] clips = new AudioClip[0];

    private AudioSource source;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        source = gameObject.AddComponent<AudioSource>();
    }

    public void playSE(string name, bool loop = false)
    {
        if (!isSoundEnabled())
        {
            return;
        }
        source.clip = System.Array.Find(clips, clip => clip.name == name);
        source.loop = loop;
        source.Play();
    }

    public void StopSE()
    {
        source.Stop();
    }

    public bool isPlaying()
    {
        return source.isPlaying;
    }

    public bool isSoundEnabled()
    {
        return PlayerPrefs.GetInt(SOUND_CONFIG, 1) == 1;
    }

    public void enableSoundConfig()
    {
        PlayerPrefs.SetInt(SOUND_CONFIG, 1);
    }

    /// <summary>
    /// Also stops the sound that is playing, so that nothing plays with the sound off.
    /// </summary>
    public void disableSoundConfig()
    {
        PlayerPrefs.SetInt(SOUND_CONFIG, 0);
        StopSE();
    }
}
