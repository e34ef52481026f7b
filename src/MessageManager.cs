/*
 * Keeps the list of message panels on screen, at most one per MessageType, each instantiated from
 * the prefab configured for its type. Showing a panel disables play in the game scene and hiding
 * one re-enables it, though GameManager still refuses while other panels remain open.
 */
using System.Collections.Generic;
using UnityEngine;

public class MessageManager : MonoBehaviour {

	public enum MessageType : byte {
		youWin,
		gameOver,
		getMoves,
		tutorial
	}


	public static MessageManager instance;
	private List<SingleMessage> allMessages = new List<SingleMessage>();

	[SerializeField] MessageData[] allMessageDatas;

	// Use this for initialization
	void Awake () {
		if (!instance) {
			instance = this;
		}
		else {
			Debug.LogError("multiple message Managers in the scene");
            Destroy(gameObject);
		}
	} 

    public void showMessage(bool show, MessageType type, float delay) {
        SingleMessage existing = getActiveMessageOfType(type);

        // A show request for a type already open, or a hide request for a type not open, does
        // nothing.
        if (show && existing == null) {
            GameObject prefab = getMessagePrefab(type);
            SingleMessage newMessage = GameObject.Instantiate(prefab, transform).GetComponent<SingleMessage>();
            allMessages.Add(newMessage);
            StartCoroutine(newMessage.fade(true, delay));
            
            if (GameManager.instance) {
                GameManager.setPlayerCanPlay(false);
            }
           
        }

        else if (!show && existing) {
            // Removed before setPlayerCanPlay runs, so the closing panel no longer counts as
            // active and play resumes if it was the last one.
            allMessages.Remove(existing);

            StartCoroutine(existing.fade(false, 0));

            if (GameManager.instance) {
                GameManager.setPlayerCanPlay(true);
            }
        }
    }

	public bool hasActiveMessages() {
		return allMessages.Count > 0;
	}

	public void closeAllActiveMessages() {
		foreach(SingleMessage message in allMessages) {
			StartCoroutine(message.fade(false, 0));
		}

		// The fades are started on the old entries first, and then the list is replaced.
		allMessages = new List<SingleMessage>();
	}

	private SingleMessage getActiveMessageOfType(MessageType type) {
		foreach (SingleMessage message in allMessages) {
			if (message.isTypeOf(type)) {
				return message;
			}
		}
		return null;
	}

	public static GameObject getMessagePrefab(MessageType type) {
		foreach (MessageData data in instance.allMessageDatas) {
			if (data.type == type) {
				return data.prefab;
			}
		}
		return null;
	}

	
}
