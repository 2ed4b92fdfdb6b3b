/*
 * Keeps one background-music object alive across scene loads and lets other scripts start or stop
 * its audio.
 */
using UnityEngine;

public class MusicClass : MonoBehaviour {

    private AudioSource _audioSource;

    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
        _audioSource = GetComponent<AudioSource>();
        // A later duplicate destroys itself.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
    }

  public void PlayMusic()
    {
        if (_audioSource.isPlaying) return;
        _audioSource.Play();
    }

   public void StopMusic()
    {
        _audioSource.Stop();
    }
}
