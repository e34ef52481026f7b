/*
 * Parents an object, then after one frame moves and scales it linearly in local space to a target
 * over the given time.
 */
using System.Collections;
using UnityEngine;

public class SpawnMover : MonoBehaviour {

	public void setup(Vector2 position, Vector3 scale, float time, Transform parent) {
		// The parent setter keeps the world position, so the local position the move starts from
		// depends on the new parent.
		transform.parent = parent;
		StartCoroutine(move(position, scale, time));
	}

	IEnumerator move(Vector2 position, Vector3 scale, float time) {
		//Start from where the caller leaves it after this call
		yield return null;
		Vector3 startPosition = transform.localPosition;
		Vector3 startScale = transform.localScale;

		for (float done = 0; done < 1;) {
			done += Time.deltaTime / time;
			transform.localPosition = Vector3.Lerp(startPosition, position, done);
			transform.localScale = Vector3.Lerp(startScale, scale, done);
			yield return null;
		}
	}
}
