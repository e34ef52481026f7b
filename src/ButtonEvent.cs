/*
 * Public handlers wired to UI buttons, each forwarding to a scene-wide manager to show or hide
 * message panels, start an ad or a purchase, play a click sound, or save and return to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonEvent : MonoBehaviour {

	public void watchAdForMoves() {
		AdManager.instance.watchVideoForMoves();
	}

	public void openGetMovesMessage() {
		
		bool show = true;

		// Without a GameManager, as in the menu scene, the panel opens unconditionally; in game it
		// opens only when canPlayerPlay reports true.
		if (GameManager.instance) {
			show = GameManager.canPlayerPlay();
		} 

		if (show) {
			MessageManager.instance.showMessage(true, MessageManager.MessageType.getMoves, 0);
		}
	}

	public void closeGetMovesMessage() {
		MessageManager.instance.showMessage(false, MessageManager.MessageType.getMoves, 0);
	}

	public void openTutorialMessage() {
		MessageManager.instance.showMessage(true, MessageManager.MessageType.tutorial, 0);
	}

	public void closeTutorialMessage() {
		MessageManager.instance.showMessage(false, MessageManager.MessageType.tutorial, 0);
	}

	public void playClickSound() {
		SoundManager.instance.PlaySingle(SoundManager.instance.soundData.clickClip);
	}

	public void continuePlaying() {
		MessageManager.instance.showMessage(false, MessageManager.MessageType.youWin, 0);
	}

	public void goToMenu() {
		// Save runs before the scene is unloaded, and open messages are faded out and dropped from
		// MessageManager's list.
		SaveDataManager.Save();
		MessageManager.instance.closeAllActiveMessages();
		SceneManager.LoadScene("Menu");
	}

	public void openTwitterURL() {
		Application.OpenURL("https://mobile.twitter.com/talvofen");
	}

	public void getUnlimitedMoves() {
		IAPManager.instance.BuyFullVersion();
	}

}
