/*
 * A message tagged with a MessageType; fade waits delay seconds, then scales it up from zero or
 * down to zero, and a hidden message destroys itself.
 */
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
		yield return StartCoroutine(FadeWobbleUIScript.scaleTo(transform, show ? Vector3.one : Vector3.zero, fadeTime));

		if (!show) {
			Destroy(gameObject);
		}
	}
}
