/*
 * Sequences the start of a game scene. It blocks play and shortens the combining time so the map
 * and objects spawn quickly. It then restores or resets the score and speed-run time, generates
 * the map, spawns saved or fresh objects, restores the combining time, sets up the selection queue
 * and finally allows play. Each step waits for the previous coroutine, so later steps can rely on
 * the tiles and their neighbours existing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartManager : MonoBehaviour {

    [SerializeField]
    float timeToMoveDuringGenerating = 0.05f;

    void Start() {
        StartCoroutine(startingCoroutine());
    }

    IEnumerator startingCoroutine() {
        GameManager.setPlayerCanPlay(false);
        // The real combining time is kept here and restored after the objects spawn, because Map
        // uses it for every spawn delay.
        float tempTime = GameManager.getCombiningTime();
        GameManager.setCombiningTime(timeToMoveDuringGenerating);
        setScoreAndTime();
        yield return StartCoroutine(Map.instance.generateMap());
        GameSaveData gameData = getGameData();
        yield return StartCoroutine(Map.instance.spawnSpaceObjects(gameData));
        GameManager.setCombiningTime(tempTime);
        yield return StartCoroutine(SelectionManager.instance.setup());
        GameManager.setPlayerCanPlay(true);
    }

    void setScoreAndTime() {
        if (SaveDataManager.hasSaveGameToContinueFrom()) {
            ScoreManager.setScore(SaveDataManager.current.currentGame.score);
            // setTime runs before levelReached, so the best-time check and the shown difference
            // use the restored time.
            SpeedRunManager.setTime(SaveDataManager.current.currentGame.currenTime);
            SpeedRunManager.levelReached(SaveDataManager.current.currentGame.levelType, false);
        } else {
            SpeedRunManager.levelReached(SpaceObject.Type.stardust, false);
            ScoreManager.setScore(0);
            SpeedRunManager.setTime(0);
        }
        
    }

    GameSaveData getGameData() {
        GameSaveData gameData;
        // A fresh game puts stardust on the tiles outside the center's neighbour list, in random
        // order.
        if (SaveDataManager.hasSaveGameToContinueFrom()) {
            gameData = SaveDataManager.current.currentGame;
        } else {
            gameData = new GameSaveData();
            gameData.score = 0;

            List<Maptile> restTiles = new List<Maptile>();

            foreach (Maptile tile in FindObjectsOfType<Maptile>()) {
                restTiles.Add(tile);
            }

            // The center's neighbours start empty.
            foreach (Maptile tile in CenterMapTile.inst.getNeigbours()) {
                restTiles.Remove(tile);
            }

            foreach (Maptile tile in restTiles) {

                SpaceObjectSaveData newData = new SpaceObjectSaveData();
                newData.objectType = SpaceObject.Type.stardust;
                // Positions are stored map-local, matching how Map.spawnSpaceObjects converts them
                // back.
                newData.posX = tile.transform.localPosition.x;
                newData.posY = tile.transform.localPosition.y;
                gameData.allSpaceObjects.Add(newData);
            }

            List<SpaceObjectSaveData> randomListOfData = new List<SpaceObjectSaveData>();

            // Shuffles by moving a random remaining entry to the new list until none are left, so
            // the stardust fills the board in random order.
            while (gameData.allSpaceObjects.Count > 0) {
                int random = Random.Range(0, gameData.allSpaceObjects.Count);
                randomListOfData.Add(gameData.allSpaceObjects[random]);
                gameData.allSpaceObjects.RemoveAt(random);
            }

            gameData.allSpaceObjects = randomListOfData;
        }

        return gameData;

    }


}
