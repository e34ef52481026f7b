/*
 * Coroutines that scale a transform linearly to a target over a set time, one step a frame;
 * fadeCoroutine shrinks this object to zero or restores it.
 */
using System.Collections;
using UnityEngine;

public class FadeWobbleUIScript : MonoBehaviour {

	[SerializeField] private float fadeTime = 0.3f;

	public IEnumerator fadeCoroutine(bool fadeOut) {
		return scaleTo(transform, fadeOut ? Vector3.zero : Vector3.one, fadeTime);
	}

	public static IEnumerator scaleTo(Transform element, Vector3 targetScale, float time) {
		Vector3 startScale = element.localScale;
		for (float done = 0; done < 1;) {
			done += Time.deltaTime / time;
			element.localScale = Vector3.Lerp(startScale, targetScale, done);
			yield return null;
		}
	}
}
