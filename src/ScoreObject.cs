/*
 * Flies this pickup to the score text along the shared move curve over flyTime, then adds
 * holdsScore to the score and destroys itself; setup starts the flight.
 */
using System.Collections;
using UnityEngine;

public class ScoreObject : MonoBehaviour {

	public int holdsScore;
	[SerializeField] private float flyTime = 0.5f;

	public void setup(int score) {
		holdsScore = score;
		StartCoroutine(fly());
	}

	IEnumerator fly() {
		Vector3 start = transform.position;
		Vector3 target = ScoreManager.getScoreTextWorldPos();

		for (float done = 0; done < 1;) {
			done += Time.deltaTime / flyTime;
			transform.position = Vector3.Lerp(start, target, DataManager.getMoveCurve().Evaluate(done));
			yield return null;
		}

		ScoreManager.instance.addScore(holdsScore);
		Destroy(gameObject);
	}
}
