/*
 * Per-type settings asset: prefab, the type it merges into, sound pitch, merge count, score
 * payout, spawn probability and icon.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SpaceObjectData", menuName = "SpaceObjectData")]
public class SpaceObjectData : ScriptableObject {

	public SpaceObject.Type type;
	public SpaceObject.Type nextType;
	public GameObject prefab;
	public float soundPitch = 1;
	public int amountToCombine = 3;
	public GameObject scorePrefab;
	public int pointsPerScoreObject;
	public int numberOfScoreSpawns;
	public float spawnProbability;
	public Sprite UIIcon;
}
