/*
 * A label that shows the given text in the given colour, then destroys itself after showTime
 * seconds.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class TimeDifference : MonoBehaviour {

	[SerializeField] private float showTime = 1.5f;

	public void setup(Color color, string text) {
		TextMeshProUGUI textField = GetComponent<TextMeshProUGUI>();
		textField.text = text;
		textField.color = color;
		StartCoroutine(disappear());
	}

	IEnumerator disappear() {
		yield return new WaitForSeconds(showTime);
		Destroy(gameObject);
	}
}
