/*
 * A data asset holding the click, whoosh, menu and game clips.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SoundData", menuName = "SoundData")]
public class SoundData : ScriptableObject {

	public AudioClip clickClip;
	public AudioClip wooshSound;
	public AudioClip menuClip;
	public AudioClip gameClip;
}
