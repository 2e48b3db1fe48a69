using UnityEngine;

/// <summary>
/// Plays the game's sound effects through one AudioSource; one instance lives across scenes.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance = null;

	public AudioSource efxSource;
	public float lowPitchRange = 0.95f;
	public float highPitchRange = 1.05f;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
	}

	public void PlaySingle(AudioClip clip)
	{
		efxSource.clip = clip;
		efxSource.Play();
	}

	/// <summary>
	/// Plays one of the clips, picked at random, at a slightly random pitch.
	/// </summary>
	public void RandomizeSfx(params AudioClip[] clips)
	{
		efxSource.pitch = Random.Range(lowPitchRange, highPitchRange);
		efxSource.clip = clips[Random.Range(0, clips.Length)];
		efxSource.Play();
	}
}
