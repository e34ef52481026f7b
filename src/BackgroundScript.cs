/*
 * Sizes the background particle emitter's shape to the main camera's orthographic view and centres
 * it on the camera, keeping the first instance as a shared reference.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]

public class BackgroundScript : MonoBehaviour {

	public static BackgroundScript instance;

	// Use this for initialization
	void Start () {
		if (!instance) {
			instance = this;	
		}
		else {
			Destroy(gameObject);
		}

		ParticleSystem system = GetComponent<ParticleSystem>();
		// The visible height is twice orthographicSize, and the width is that height times the
		// aspect ratio.
		float width = Camera.main.aspect * Camera.main.orthographicSize * 2;
		ParticleSystem.ShapeModule shape = system.shape;
		shape.scale = new Vector2(width, Camera.main.orthographicSize * 2);
		transform.position = (Vector2)Camera.main.transform.position;
	}
}
