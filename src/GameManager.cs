/*
 * Runs play in the game scene. Taps on the map camera are turned into tiles and queued, and each
 * frame one queued tile is filled while placement is allowed. Filling spends a move unless the
 * full version is owned, takes the next object from SelectionManager, moves it between camera
 * spaces, scores it and tries to combine. checkGameover ends the game once no tile is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	
	private bool playerCanPlay;
	private bool gameover;

	private bool canPlace = true;
	public static GameManager instance;
	private List<Maptile> spawnQueue = new List<Maptile>();

	[SerializeField] private GameObject timeContainer;
	[SerializeField] private GameObject movesContainer;

	[SerializeField] private float combiningTime = .3f;

	void Awake () {

		if (!instance) {
			instance = this;	
		}
		else {
			Debug.LogError("Multiple GameManagers in the scene ");
		}

		// Reaching the game scene clears the first-time flag, so MenuManager no longer opens the
		// tutorial on start.
		SaveDataManager.current.firstTimePlaying = false;


		updateUIBar();


	}

	public void updateUIBar() {
		timeContainer.SetActive(IAPManager.hasFullVersion());
		movesContainer.SetActive(!IAPManager.hasFullVersion());
	}


	void Update() {

		// Taps register on release and only while play is allowed; the queue lets taps made while
		// canPlace is false wait their turn.
		if (Input.GetMouseButtonUp(0) && playerCanPlay) {
			Maptile tileToSpawn = findTileAt(true, Input.mousePosition);
			if (tileToSpawn) {
				addToQueue(tileToSpawn);
			}	
		}	

		if (canPlace && spawnQueue.Count > 0) {
			Maptile spawnTile = spawnQueue[0];
			// The tile is dequeued before spawning, so a failed spawn (occupied tile, no moves, no
			// next object) is dropped and not retried.
			spawnQueue.RemoveAt(0);
			spawnObject(spawnTile, SpaceObject.Type.nul, true, true, spawnTile.transform.position);
		}
	}

	public static Maptile findTileAt(bool screenPoint, Vector2 pos) {
		
		if (screenPoint) {
			pos = Map.instance.mapCamera.ScreenToWorldPoint(pos);
		}
		// A zero-length raycast acts as a point test and hits whatever 2D collider lies under pos.
		RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero);
		if (hit) {
			Maptile tile = hit.collider.GetComponent<Maptile>();
            if (tile != null) {
				return tile;
			}
		}
		return null;
	}

	void addToQueue(Maptile tile) {
		colorFlash flash = tile.GetComponent<colorFlash>();
		// The centre tile is queued but not flashed.
		if (flash && tile != CenterMapTile.inst) {
			flash.flash();
		}
		spawnQueue.Add(tile);
	}

	/// <summary>
	/// Returns false for an occupied tile, when no move is left, or when the selection yields no
	/// object; otherwise returns the tile's combine result. useQueue chooses between the player's
	/// next object and instantiating the given type at spawnPosition.
	/// </summary>
	public bool spawnObject(Maptile tile, SpaceObject.Type type, bool useQueue, bool givesScore, Vector2 spawnPosition) {
		if (!tile.doesContain()) {
			//If it's from the queue. Spawn from the queue and takeAway from totalMoves
			SpaceObject newSpaceObject;
			if (useQueue) {
				//From the queue. So take away a move.

				
				if (!IAPManager.hasFullVersion()) {
					//Only take away moves if the player doesn't have a full version
					if (MoveManager.hasMovesLeft()) {
						MoveManager.moveUsed();
					}
					else {
						return false;
					}
				}

				
				
				//Spawn from the queue
				newSpaceObject = SelectionManager.instance.getNextSpaceObject();	

				if (!newSpaceObject){
					return false;
				}
				
				
				newSpaceObject.transform.parent = tile.transform;
			}
			else {
				newSpaceObject = GameObject.Instantiate(DataManager.getSOInfo(type).prefab, spawnPosition, Quaternion.identity, tile.transform).GetComponent<SpaceObject>();
			}
			//Spawn it
			
			changeToCamera(newSpaceObject);
			float pitch = DataManager.getSOInfo(newSpaceObject.getObjectType()).soundPitch;
			SoundManager.instance.RandomizeSfx(pitch, SoundManager.instance.soundData.wooshSound);
			tile.setContainingObject(newSpaceObject);
			newSpaceObject.goTo(tile.transform, false, Vector3.one, !useQueue); //last thing is true if spwaning From Power Ups


			//and give score for combining
			if (useQueue && givesScore) {
				ScoreManager.instance.addScoreForCreatingObject(tile.getContainingObjectType(), tile);
			}

			CenterMapTile.inst.refreshCenterNeigbourState();

			return tile.tryToCombineObjects(givesScore);
		}
		return false;
	}

	void changeToCamera(SpaceObject thisObject) {
		// Puts the object and its children on layer 9, then maps its position from main-camera to
		// map-camera world coordinates through screen space.
		DataManager.changeWholeGameobjectToLayer(thisObject.transform, 9);
		thisObject.transform.position = DataManager.posFromMapToMain(thisObject.transform.position, true);
			
	}
	

	public void checkGameover() {
		
		//Check if there's any place left where a object can spawn
		bool isGameOver = true; 

		
		// A single empty Maptile anywhere in the scene is enough to keep the game going.
		foreach (Maptile tile in FindObjectsOfType<Maptile>()) {
			if (!tile.doesContain()) {
				isGameOver = false;
				break;
			}
		}

		if (isGameOver) {
			gameHasEnded();
		}
	}

	void gameHasEnded() {	
		gameover = true;
		SaveDataManager.Save();
		setPlayerCanPlay(false);
		MessageManager.instance.showMessage(true, MessageManager.MessageType.gameOver, 1);
		Debug.Log("Game has ended");
		
	}

	public static void setPlayerCanPlay(bool playerCanPlayC) {
		bool canFinalSet = playerCanPlayC;

		// Any open message forces the flag to false, so play cannot resume while a panel is still
		// showing.
		if (MessageManager.instance.hasActiveMessages()) {
			canFinalSet = false;
		}
		
		instance.playerCanPlay = canFinalSet;
	}
	public static bool canPlayerPlay() {
		return instance.playerCanPlay;
	}
	public static void setCanPlace(bool canPlaceC) {
		instance.canPlace = canPlaceC;
	}
	public static bool getCanPlace() {
		return instance.canPlace;
	}

	public static bool isGameOver() {
		return instance.gameover;
	}
	public static void setGameover(bool gameoverC) {
		instance.gameover = gameoverC;
	}

	public static float getCombiningTime() {
		return instance.combiningTime;
	}

	public static void setCombiningTime(float to) {
		instance.combiningTime = to;
	}
}
