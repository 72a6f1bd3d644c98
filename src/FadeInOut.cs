using System.Collections;
using UnityEngine;

/// <summary>
/// Fades the screen to black: a full-screen black CanvasGroup goes from transparent to opaque over
/// fadeTime.
/// </summary>
public class FadeInOut : MonoBehaviour
{
	public CanvasGroup fadeCanvasGroup;
	public float fadeTime = 1f;

	public void fadeOut()
	{
		StartCoroutine(FadeToBlack());
	}

	public IEnumerator FadeToBlack()
	{
		float t = 0;
		while (t < fadeTime) {
			t += Time.deltaTime;
			fadeCanvasGroup.alpha = Mathf.Lerp(0, 1, t / fadeTime);
			yield return null;
		}
	}
}
