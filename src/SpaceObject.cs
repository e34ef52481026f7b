/*
 * A board object that knows its type and glides to a target transform, moving and scaling along
 * the shared move curve over the game's combining time, optionally growing from zero and
 * destroying itself at the end.
 */
using System.Collections;
using UnityEngine;

public class SpaceObject : MonoBehaviour {

	public enum Type {
		nul,
		stardust,
		asteroid,
		planet,
		star,
		blackhole
	}

	[SerializeField] private Type type;

	public Type getObjectType() {
		return type;
	}

	public void goTo(Transform target, bool destroyAtEnd, Vector3 targetScale, bool fromPowerUp) {
		StartCoroutine(moveTo(target, destroyAtEnd, targetScale, fromPowerUp));
	}

	IEnumerator moveTo(Transform target, bool destroyAtEnd, Vector3 targetScale, bool fromZero) {
		Vector3 startPosition = transform.position;
		Vector3 startScale = fromZero ? Vector3.zero : transform.localScale;
		float duration = GameManager.getCombiningTime();

		for (float done = 0; done < 1;) {
			done += Time.deltaTime / duration;
			float progress = DataManager.getMoveCurve().Evaluate(done);
			// target.position is read each frame, so a target that moves is followed.
			transform.position = Vector3.Lerp(startPosition, target.position, progress);
			transform.localScale = Vector3.Lerp(startScale, targetScale, progress);
			yield return null;
		}

		if (destroyAtEnd) {
			Destroy(gameObject);
		}
	}
}
