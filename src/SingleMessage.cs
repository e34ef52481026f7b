using System.Collections;
using UnityEngine;

public class SingleMessage : MonoBehaviour {

	[SerializeField] private MessageManager.MessageType type;
	[SerializeField] private float fadeTime = 0.25f;

	public bool isTypeOf(MessageManager.MessageType otherType) {
		return type == otherType;
	}

	public IEnumerator fade(bool show, float delay) {
		if (show) {
			transform.localScale = Vector3.zero;
		}
		yield return new WaitForSeconds(delay);

		Vector3 startScale = transform.localScale;
		Vector3 targetScale = show ? Vector3.one : Vector3.zero;
		for (float done = 0; done < 1;) {
			done += Time.deltaTime / fadeTime;
			transform.localScale = Vector3.Lerp(startScale, targetScale, done);
			yield return null;
		}

		if (!show) {
			Destroy(gameObject);
		}
	}
}
