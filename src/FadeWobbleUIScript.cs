using System.Collections;
using UnityEngine;

public class FadeWobbleUIScript : MonoBehaviour {

	[SerializeField] private float fadeTime = 0.3f;

	public IEnumerator fadeCoroutine(bool fadeOut) {
		Vector3 startScale = transform.localScale;
		Vector3 targetScale = fadeOut ? Vector3.zero : Vector3.one;
		for (float done = 0; done < 1;) {
			done += Time.deltaTime / fadeTime;
			transform.localScale = Vector3.Lerp(startScale, targetScale, done);
			yield return null;
		}
	}
}
