/*
 * Visual link placed midway between two map tiles and rotated to point from the first to the
 * second; it stays hidden until refreshState sees tile1.compareType(tile2) return true.
 */
using UnityEngine;

public class ConnectionEffect :MonoBehaviour   {

	[SerializeField] private Maptile tile1;
	[SerializeField] private Maptile tile2;

	public void setup(Maptile tile1C, Maptile tile2C) {
		
		tile1 = tile1C;
		tile2 = tile2C;
		transform.position = (Vector2)(tile1.transform.position + tile2.transform.position) / 2;
		transform.rotation = Quaternion.LookRotation(tile2.transform.position - tile1.transform.position, Vector3.up);
		gameObject.SetActive(false);
	}
	public void refreshState() {
		gameObject.SetActive(tile1.compareType(tile2));
	}

}
