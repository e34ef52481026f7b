/*
 * Plays music and sound effects through two audio sources and keeps a single instance; a second
 * copy destroys its own object in Awake. The music switches between the menu clip and the game
 * clip whenever a scene named Menu or Game loads. Enabling or disabling music or effects only
 * changes the source volume.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    [SerializeField] AudioSource efxSource;
    [SerializeField] AudioSource musicSource;
    [SerializeField] float efxVolume = 0.6f;
    [SerializeField]
    public SoundData soundData;

    public static SoundManager instance;

    private void Start() {
        musicSource.clip = soundData.menuClip;
        musicSource.Play();
    }

    /// <summary>
    /// Muting sets the volume to zero instead of stopping playback, so the clip keeps running
    /// silently.
    /// </summary>
    public void enableMusic(bool enabled) {

        if (enabled) {
            musicSource.volume = 1;
        } else {
            musicSource.volume = 0;
        }
    }
        

    public void enableSfx(bool enabled) {

        if (enabled) {
            efxSource.volume = efxVolume;
        } else {
            efxSource.volume = 0;
        }
    }

    private void OnEnable() {
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    private void OnDisable() {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    private void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode) {

        // The loaded scene's build index is matched against the scenes looked up by name; any
        // other scene keeps the current clip.
        if (SceneManager.GetSceneByName("Menu").buildIndex == scene.buildIndex) {
            musicSource.clip = soundData.menuClip;
            musicSource.Play();
        } else if (SceneManager.GetSceneByName("Game").buildIndex == scene.buildIndex) {
            musicSource.clip = soundData.gameClip;
            musicSource.Play();
        }
    }

    private void Awake() {

        if (!instance) {
            instance = this;
        } else {
            Destroy(gameObject);
        }

    }

    public void PlaySingle(AudioClip clip) {
        efxSource.clip = clip; 
        efxSource.pitch = 1;
        efxSource.Play();
    }

    public void RandomizeSfx(float pitch, params AudioClip[] clips) {
        int index = Random.Range(0, clips.Length);
        // Pitch varies by up to 0.05 either way around the given value; PlaySingle resets it to 1.
        efxSource.pitch = pitch + Random.Range( -0.05f, 0.05f);    //Randomize the pitch
        efxSource.clip = clips[index];
        // PlayOneShot lets overlapping effects sound together on one source.
        efxSource.PlayOneShot(clips[index]);     //Play the sound
    }
}
