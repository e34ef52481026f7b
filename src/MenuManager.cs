/*
 * Drives the menu scene. On start it sets the frame rate, hides the restart button when there is
 * no saved game, syncs the sound toggles, opens the tutorial on first play, and shows time or
 * moves depending on the full version. Play and restart fade out every FadeWobbleUIScript, then
 * load the game scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {
    
    [SerializeField] private GameObject restartButton;
    [SerializeField] private GameObject timeContainer;
    [SerializeField] private GameObject movesContainer;

    public static MenuManager instance;

	[SerializeField] private Image sfxImage;
	[SerializeField] private Sprite sfxEnabledSprite;
	[SerializeField] private Sprite sfxDisabledSprite;

	[SerializeField] private Image musicImage;
	[SerializeField] private Sprite musicEnabledSprite;
	[SerializeField] private Sprite musicDisabledSprite;

    [SerializeField] private int frameRate = 60;
	// Use this for initialization
	void Start () {

	
		if (!instance) {
			instance = this;
		}
		else {
			
			Debug.LogError("Multiple Menumanagers in the scene");
		}

        Application.targetFrameRate = frameRate;

		if (!SaveDataManager.hasSaveGameToContinueFrom()) {
			restartButton.SetActive(false);
		}

		updateButtonImages();


		if (SaveDataManager.current.firstTimePlaying) {
			MessageManager.instance.showMessage(true, MessageManager.MessageType.tutorial, 0f);
		}

        updateUI();

	}

    /// <summary>
    /// Exactly one of the two containers is active: time when the full version is owned, moves when
    /// it is not.
    /// </summary>
    public void updateUI() {
        timeContainer.SetActive(IAPManager.hasFullVersion());
        movesContainer.SetActive(!IAPManager.hasFullVersion());
    }

	/// <summary>
	/// Only the flag is flipped here; updateButtonImages then pushes it to the sprite and to
	/// SoundManager.
	/// </summary>
	public void toggleSfx() {
		if (SaveDataManager.current.sfxEnabled) {
			SaveDataManager.current.sfxEnabled = false;			
		}
		else {
			SaveDataManager.current.sfxEnabled = true;
		}

		updateButtonImages();
	}


	public void toggleMusic() {
		if (SaveDataManager.current.musicEnabled) {
			SaveDataManager.current.musicEnabled = false;			
		}
		else {
			SaveDataManager.current.musicEnabled = true;
		}

		updateButtonImages();
	}

	public void updateButtonImages() {
		
		if (SaveDataManager.current.sfxEnabled) {
			sfxImage.sprite = sfxEnabledSprite;
		}
		else {
			sfxImage.sprite = sfxDisabledSprite;
		}

		SoundManager.instance.enableSfx(SaveDataManager.current.sfxEnabled);


		if (SaveDataManager.current.musicEnabled) {
			musicImage.sprite = musicEnabledSprite;
		}
		else {
			musicImage.sprite = musicDisabledSprite;
		}

		SoundManager.instance.enableMusic(SaveDataManager.current.musicEnabled);
		
	}

	public void playGame() {
		MessageManager.instance.closeAllActiveMessages();
		StartCoroutine(playCoroutine());
	}

    public void restartGame() {
        // Drops the saved game from the current save data, then continues exactly as playGame
        // does.
        SaveDataManager.current.currentGame = null;
        playGame();
    }

	IEnumerator playCoroutine() {
		FadeWobbleUIScript[] scripts = FindObjectsOfType<FadeWobbleUIScript>();
        // Each fade starts without waiting except the last, which is yielded on, so loading waits
        // only for that final fade; with no scripts the scene loads at once.
        for (int i = 0; i < scripts.Length; i++) {
			if (i == scripts.Length - 1) {
				yield return StartCoroutine(scripts[i].fadeCoroutine(true));	
			}
			else {
				StartCoroutine(scripts[i].fadeCoroutine(true));	
			}
			
		}
		SceneManager.LoadScene("Game");
	}
}
