/*
 * Holds game-wide configuration and static helpers: a move curve, the table of space-object data
 * looked up by type, converters between the map camera and the main camera, and a minutes:seconds
 * formatter. Every lookup reads through the static instance, so Start must already have run on a
 * DataManager.
 */
using System;
using UnityEngine;

public class DataManager : MonoBehaviour {

	public static DataManager instance;
	[SerializeField] public static int movesPerAd = 50;
	[SerializeField] public static int originalMoves = 120;

	[SerializeField] private AnimationCurve moveCurve;

	[SerializeField] private SpaceObjectData[] allObjectTypes;

	// Use this for initialization
	void Start () {

		if (!instance) {
			instance = this;	
		}
		else {
			Destroy(gameObject);	

		}
	}

	/// <summary>
	/// Recursively applies the layer to the object and every descendant.
	/// </summary>
	public static void changeWholeGameobjectToLayer(Transform parent, int layer) {
		parent.gameObject.layer = layer;
		foreach(Transform child in parent.transform) {
			changeWholeGameobjectToLayer(child, layer);
		}
	}
	
	/// <summary>
	/// Converts through screen space: with opposite false, from map-camera world to main-camera
	/// world; with true, the reverse.
	/// </summary>
	public static Vector2 posFromMapToMain(Vector2 pos, bool opposite) {
		if (!opposite) {
			return Camera.main.ScreenToWorldPoint(Map.instance.mapCamera.WorldToScreenPoint(pos));
			 
		}
		else {
			return Map.instance.mapCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(pos));
		}
	}


	public static AnimationCurve getMoveCurve() {
		return instance.moveCurve;
	}

	/// <summary>
	/// Linear search that returns the first entry whose type matches, or null when none does.
	/// </summary>
	public static SpaceObjectData getSOInfo(SpaceObject.Type type) {
		foreach (SpaceObjectData SO in getAllObjectTypes()) {
			if (SO.type == type) {
				return SO;
			}
		}
		return null;
	}

	public static SpaceObjectData[] getAllObjectTypes() {
		return instance.allObjectTypes;
	}

	public static string floatToMMDD(float number, bool sign, bool withMili) {


		bool negativeSign = false;
		if (number < 0) {
			number *= -1;
			negativeSign = true;
		}
		
		if (number == float.PositiveInfinity) {
			return "-";
		}

		// Example: 125.5 gives 2 minutes, 5 seconds and 50 hundredths, so "02:05.50" with
		// withMili; minutes above 99 print with three digits.
		float minutes = Mathf.Floor(number / 60);
		string minutesString = string.Empty;
		if (minutes > 99) {
			minutesString = minutes.ToString("000");
		}
		else {
			minutesString = minutes.ToString("00");
		}


		string seconds = Mathf.Floor((number % 60)).ToString("00");

		string mili = Mathf.Floor(((number *100) % 100)).ToString("00");

		string signy = string.Empty;

		if (negativeSign) {
			signy = "-";
		}
		else if (sign) {
			signy = "+";
		}
		string printedTime = signy + minutesString + ":" + seconds;
		if (withMili){ 
			printedTime += "." + mili;
		}

		
		return printedTime;   

	}

}
