/*
 * Tracks the score and turns scoring events into flying score objects. Each event queues a
 * container whose object type sets how many objects it will release; Update releases them at
 * spawnPerSecond, instantiating prefabs on the tile at its main-camera position. addScore updates
 * the score and high score text, and getTotalScore adds points still queued or in flight to the
 * banked score.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {
    
    [SerializeField] private TextMeshProUGUI scoreText;
    [SerializeField] private TextMeshProUGUI highScoreText;

    [SerializeField] private RectTransform ScoreIconTransform;

    private static int score = 0;
    private static int scoreMultiplier = 10;
    [SerializeField] private float spawnPerSecond = 30;
    
    private float amountToSpawn;
    public static ScoreManager instance;
    private List<scoreSpawnContainer> scoreQueue = new List<scoreSpawnContainer>();

	// Use this for initialization
	void Awake () {
        if (!instance) {
			instance = this;
		}
		else {
			Debug.LogError("Multiple ScoreManagers in the scene");
        }
	}

    void Update() {
        if (scoreQueue.Count == 0) {
            amountToSpawn = 0;
        }
        else {
            // The fractional budget carries over between frames: at 30 per second and 0.02 s per
            // frame it grows by 0.6, so one object spawns about every other frame. With an empty
            // queue the leftover is discarded.
            amountToSpawn += Time.deltaTime * spawnPerSecond;    
        }

        int amountToSpawnFloored = (int)amountToSpawn;
        amountToSpawn = amountToSpawn - amountToSpawnFloored;

        foreach (scoreSpawnContainer scoreThing in scoreQueue) {
            //firstly find the amount that this score should spawn
            int amount = 0;
            // Every container gets the same whole count this frame, capped at what it has left;
            // for example, a budget of 1 releases one object from each container.
            if (scoreThing.amountToSpawn > amountToSpawnFloored) {
                amount = amountToSpawnFloored;
                scoreThing.amountToSpawn -= amountToSpawnFloored;
            }
            else {
                amount = scoreThing.amountToSpawn;
                scoreThing.amountToSpawn = 0;
            }

            SpaceObjectData data = DataManager.getSOInfo(scoreThing.type);
            GameObject prefab = data.scorePrefab;
            // Each object carries pointsPerScoreObject times the multiplier of 10.
            int scorePerPrefab = data.pointsPerScoreObject * scoreMultiplier;
            //Then spawn that many score objects
            for (int i = 0; i < amount; i++) {
                Vector2 spawnPos = DataManager.posFromMapToMain(scoreThing.tile.transform.position, false);
                GameObject newScoreObject = GameObject.Instantiate(prefab, spawnPos, Quaternion.identity, scoreThing.tile.transform);
                newScoreObject.GetComponent<ScoreObject>().setup(scorePerPrefab);
            }

            
        }

        //Clean the queue
        for (int i = scoreQueue.Count - 1; i >= 0; i--) {
            // Walking backwards keeps the indices valid while exhausted containers are removed.
            if (scoreQueue[i].amountToSpawn <= 0) {
                scoreQueue.RemoveAt(i);
            }
        }
    }

    public void addScore(int amount){
        // Non-positive amounts leave the score unchanged but still refresh the high score and the
        // text.
        if (amount > 0) {
            score += amount;
        }
        updateHighScore(false);

        refreshScoreText();
    }

    public void updateHighScore(bool exact) {
        int compare = score;

        // With exact, points still queued or flying are counted too, so the high score can rise
        // before they land.
        if (exact) {
            compare = getTotalScore();
        } 
        
        if (compare > SaveDataManager.current.highScore) {
            SaveDataManager.current.highScore = compare;
        }
    }


    private static void refreshScoreText() {
        instance.scoreText.text = score.ToString();
        instance.highScoreText.text = SaveDataManager.current.highScore.ToString();
    }

    public void addScoreForCombiningObjects(SpaceObject.Type type, int amount, Maptile tile) {
        for (int i = 0; i < amount; i++) {
            addToQueue(tile, type);
        }
    }
    public void addScoreForCreatingObject(SpaceObject.Type type, Maptile tile) {
        addToQueue(tile, type);
    }

    public void addToQueue(Maptile tile, SpaceObject.Type type) {
        scoreQueue.Add(new scoreSpawnContainer(tile, type));
    }

    public static int getTotalScore() {
        int total = 0;
        //Find total score 

        total += score;

        foreach(scoreSpawnContainer container in instance.scoreQueue) {
            // Containers hold spawn counts, so their points are the count times points per object
            // times the multiplier.
            total += container.getTotalScore() * scoreMultiplier;
        }

        foreach (ScoreObject obj in FindObjectsOfType<ScoreObject>()) {
            total += obj.holdsScore;
        }





        return total;
    }

    public static void setScore(int toScore) {
        score = toScore;
        refreshScoreText();
    }

    public static Vector2 getScoreTextWorldPos() {
        return Camera.main.ScreenToWorldPoint(instance.ScoreIconTransform.position);
    }
    
}

class scoreSpawnContainer {
    public Maptile tile;
    public int amountToSpawn;
    public SpaceObject.Type type;

    public scoreSpawnContainer(Maptile tileC, SpaceObject.Type typeC) {
        tile = tileC;
        // The spawn count is fixed at creation from the type's numberOfScoreSpawns and is counted
        // down by ScoreManager.Update.
        amountToSpawn = DataManager.getSOInfo(typeC).numberOfScoreSpawns;
        type = typeC;
    }

    public int getTotalScore() {
        return amountToSpawn * DataManager.getSOInfo(type).pointsPerScoreObject;
    }
} 
