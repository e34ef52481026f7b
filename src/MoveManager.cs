/*
 * Tracks the player's limited moves, which are stored in the save data, and refills them on a
 * timer. A coroutine checks every second whether the replenish time has passed. If it has, the
 * moves are reset to the original count and a new deadline 2.5 hours ahead is set. Running out of
 * moves saves the game and shows the get-moves message, unless the full version is owned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class MoveManager : MonoBehaviour
{
    public static MoveManager instance;

    [SerializeField]
    TextMeshProUGUI moveText;

    private void Awake() {
        if (!instance) {
            instance = this;
        } else {
            Debug.LogError("Multiple MoveManagers in the scene!");
        }
        // updateNumber is static and reads instance, so it needs instance to be set first.
        updateNumber();
        StartCoroutine(time());
    }

    IEnumerator time () {
        while (true) {
            checkReplenishState();

            // While moves are full the deadline keeps moving ahead, so the countdown only really
            // starts once a move is spent.
            if (SaveDataManager.current.numberOfMovesLeft >= DataManager.originalMoves) {
                makeNewTargetTime();
            }
            yield return new WaitForSeconds(1);
        }
    }

    void checkReplenishState() {
        if (getCurrentWaitingTime().Ticks < 0) {
            // The refill only raises the count; moves above the original amount, such as those
            // from ads, are kept.
            if(SaveDataManager.current.numberOfMovesLeft < DataManager.originalMoves) {
                SaveDataManager.current.numberOfMovesLeft = DataManager.originalMoves;
            }
            updateNumber();
            makeNewTargetTime();
        }
    }

    public TimeSpan getCurrentWaitingTime() {
        return SaveDataManager.current.nextReplenishTime - DateTime.Now;
    }

    void makeNewTargetTime() {
        SaveDataManager.current.nextReplenishTime = DateTime.Now.AddHours(2).AddMinutes(30);
    }

    public static bool hasMovesLeft() {

        // Full-version owners always count as having moves; when no moves are left, this call also
        // shows the message.
        bool hasMovesLeft = SaveDataManager.current.numberOfMovesLeft > 0 || IAPManager.hasFullVersion();
        if (!hasMovesLeft) {
            noMovesLeft();
        }

        return hasMovesLeft;
    }

    public static void moveUsed() {
        if (hasMovesLeft()) {
            SaveDataManager.current.numberOfMovesLeft--;
        }
        // This second check shows the get-moves message right after the last move is spent.
        hasMovesLeft();
        updateNumber();
    }

    public static void noMovesLeft() {
        SaveDataManager.Save();
        MessageManager.instance.showMessage(true, MessageManager.MessageType.getMoves, 1);
    }

    public static void updateNumber() {
        instance.moveText.text = SaveDataManager.current.numberOfMovesLeft.ToString();
    }

    public static void watchedAd() {
        SaveDataManager.current.numberOfMovesLeft += DataManager.movesPerAd;
        updateNumber();
    }
}
