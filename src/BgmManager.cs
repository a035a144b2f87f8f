using UnityEngine;

/// <summary>
/// Kept across scenes: plays the BGM by name, looping, on its own AudioSource. DebugMode mutes it.
/// </summary>
public class BgmManager : SingletonMonoBehaviour<BgmManager>
{
    [SerializeField]
    private AudioClip[] clips = new AudioClip[0];

    public bool DebugMode;

    private AudioSource source;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        source = gameObject.AddComponent<AudioSource>();
        source.loop = true;
    }

    public void Play(string name)
    {
        if (DebugMode)
        {
            return;
        }
        source.clip = System.Array.Find(clips, clip => clip.name == name);
        source.Play();
    }

    public void StopImmediately()
    {
        source.Stop();
    }
}
