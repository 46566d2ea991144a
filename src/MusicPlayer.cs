/*
 * Keeps the attached AudioSource playing random tracks from Soundtrack, choosing a new one
 * whenever playback stops.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour 
{
    public AudioClip[] Soundtrack;
    private AudioSource _audioSource;

    void Start()
    {
        _audioSource = GetComponent<AudioSource>();
        // With playOnAwake set, the preset clip plays first, and random choices begin once it
        // ends.
        if (!_audioSource.playOnAwake)
        {
            _audioSource.clip = Soundtrack[Random.Range(0, Soundtrack.Length)];
            _audioSource.Play();
        }
    }

    // Update is called once per frame
    void Update ()
	{
	    if (!_audioSource.isPlaying)
	    {
            _audioSource.clip = Soundtrack[Random.Range(0, Soundtrack.Length)];
            _audioSource.Play();
	    }
	}
}
