/*
 * Plays one clip through the object's AudioSource when InitSoundClip is called, then destroys the
 * object.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Sound : MonoBehaviour
{
	#region Private Variables

	AudioSource audioSource;

	#endregion


	#region Public Methods

	//Init sound
	public void InitSoundClip(AudioClip audioClip)
	{
		audioSource = GetComponent<AudioSource>();

		PlaySound(audioClip);
	}

	//Play sound
	void PlaySound(AudioClip sfx)
	{
		if (audioSource != null && audioSource.clip != null)
		{
			audioSource.Stop();
		}

		audioSource.PlayOneShot(sfx);

		// The object is destroyed after the clip length plus one second, so a 1.5 s clip is
		// removed after 2.5 s.
		Destroy(gameObject, sfx.length + 1f);
	}

	#endregion
}
