/*
 * Holds settings, high score, fastest times and any unfinished game in one SaveData, read from
 * save.xml on first access and written whole by Save. With a game running, Save first rebuilds
 * that game from the score, timer, map and queue, or clears it once over.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public static class SaveDataManager {

	private static SaveData data;

	public static SaveData current {
		get {
			// Read from disk only on the first get; later gets, and any set, use the cached
			// object.
			if (data == null) {
				data = load();
			}
			return data;
		}
		set {
			data = value;
		}
	}

	static string getPath() {
		return Path.Combine(Application.persistentDataPath, "save.xml");
	}

	static SaveData load() {
		// No file gives fresh defaults; a file that is not valid XML for SaveData makes
		// Deserialize throw.
		if (!File.Exists(getPath())) {
			return new SaveData();
		}
		using (FileStream stream = File.OpenRead(getPath())) {
			return (SaveData)new XmlSerializer(typeof(SaveData)).Deserialize(stream);
		}
	}

	public static void Save() {
		if (GameManager.instance) {
			//Store the running game, none once it is over
			ScoreManager.instance.updateHighScore(true);
			current.currentGame = GameManager.isGameOver() ? null : getRunningGame();
		}

		// Makes the folder if missing; File.Create then overwrites the old file.
		Directory.CreateDirectory(Application.persistentDataPath);
		using (FileStream stream = File.Create(getPath())) {
			new XmlSerializer(typeof(SaveData)).Serialize(stream, current);
		}
	}

	static GameSaveData getRunningGame() {
		GameSaveData game = new GameSaveData();
		game.score = ScoreManager.getTotalScore();
		game.currenTime = SpeedRunManager.getTime();
		game.levelType = CenterMapTile.inst.getContainingObjectType();

		// Active non-centre tiles holding an object are saved with their local x and y; empty
		// tiles are skipped.
		foreach (Maptile tile in Object.FindObjectsOfType<Maptile>()) {
			if (tile != CenterMapTile.inst && tile.doesContain()) {
				SpaceObjectSaveData spaceObject = new SpaceObjectSaveData();
				spaceObject.posX = tile.transform.localPosition.x;
				spaceObject.posY = tile.transform.localPosition.y;
				spaceObject.objectType = tile.getContainingObjectType();
				game.allSpaceObjects.Add(spaceObject);
			}
		}

		game.queue = SelectionManager.getCurrentQueue();
		return game;
	}

	public static bool hasSaveGameToContinueFrom() {
		return current.currentGame != null;
	}
}

public class SaveData {
	public bool firstTimePlaying = true;
	public bool sfxEnabled = true;
	public bool musicEnabled = true;
	/// <summary>
	/// XmlSerializer builds a new SaveData before reading, so a field missing from the file keeps
	/// this default.
	/// </summary>
	public int numberOfMovesLeft = DataManager.originalMoves;
	public System.DateTime nextReplenishTime;
	public int highScore;
	public GameSaveData currentGame;
	public List<TimeData> fastestTimes = new List<TimeData>();
}

public class GameSaveData {
	public int score;
	public float currenTime;
	public SpaceObject.Type levelType = SpaceObject.Type.stardust;
	public List<SpaceObjectSaveData> allSpaceObjects = new List<SpaceObjectSaveData>();
	public List<SpaceObject.Type> queue = new List<SpaceObject.Type>();
}

public class SpaceObjectSaveData {
	public float posX;
	public float posY;
	public SpaceObject.Type objectType;
}

public class TimeData {
	public SpaceObject.Type type;
	public float fastestTime = float.PositiveInfinity;

	/// <summary>
	/// Returns the type's record, adding an empty one to the current save when none exists; it
	/// reaches disk only at the next Save.
	/// </summary>
	public static TimeData getTimeDataOfType(SpaceObject.Type type) {
		foreach (TimeData data in SaveDataManager.current.fastestTimes) {
			if (data.type == type) {
				return data;
			}
		}
		TimeData newData = new TimeData();
		newData.type = type;
		SaveDataManager.current.fastestTimes.Add(newData);
		return newData;
	}
}
