/*
 * Shows a full-screen image flash. DoFlash resets the image to opaque and activates it, then a
 * coroutine fades its alpha to zero over 0.3 seconds, hides it and runs the optional callback.
 * Awake hides the image so nothing shows before the first flash.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Flash : MonoBehaviorHelper<Flash>
{
	#region Public Variables

	[Header("# Flash Image #")]
	public Image Flash_Img;

	#endregion


	#region Monobehaviour Methods

	void Awake()
	{
		Clear();
	}
	#endregion


	#region Private Methods

	//Clear/Hide flash prefab
	void Clear()
	{
		Color c = Flash_Img.color;
		// Alpha goes back to 1 because a finished fade leaves it at 0, so each flash starts fully
		// opaque.
		c.a = 1;
		Flash_Img.color = c;
		Flash_Img.gameObject.SetActive(false);
	}

	#endregion


	#region Public Methods

	//Do the flash
	public void DoFlash(System.Action OnCompleted = null)
	{
		Clear();
		Flash_Img.gameObject.SetActive(true);
		// From 1 to 0 over 0.3 s, which at about 60 frames per second is roughly 18 frames of
		// fading.
		StartCoroutine(DoFade(Flash_Img, 1, 0, 0.3f, () =>
		{
			if (OnCompleted != null)
			{
				OnCompleted();
			}
		}));
	}


	//Fade anim
	IEnumerator DoFade(Image img, float from, float to, float time, System.Action OnCompleted)
	{
		//Lerp alpha over time
		float elapsedTime = 0;
		while (elapsedTime < time)
		{
			Color c = img.color;
			float lerpedAlpha = Mathf.Lerp(from, to, elapsedTime / time);
			c.a = lerpedAlpha;
			img.color = c;

			elapsedTime += Time.deltaTime;
			elapsedTime = Mathf.Clamp01(elapsedTime);
			yield return 0;
		}
		Color cc = img.color;
		cc.a = to;
		img.color = cc;

		yield return 0;

		//Set object inactive when faded out
		if (to == 0)
		{
			img.gameObject.SetActive(false);
		}

		// The extra frame waits mean the image is hidden one frame after the last alpha is set,
		// and the callback runs a frame after that.
		yield return 0;

		if (OnCompleted != null)
		{
			OnCompleted();
		}
	}
	#endregion
}
