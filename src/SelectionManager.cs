/*
 * Manages the row of upcoming objects the player places. setup sums the spawn weights, spawns the
 * placeholder slots one after another, then fills the queue, taken from the save game when one can
 * be continued. getNextSpaceObject takes the front object and tops the queue up with weighted
 * random types. Every change reparents each queued object to its slot, and slot 0 is the
 * rightmost, larger placeholder.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectionManager : MonoBehaviour
{

    /// <summary>
    /// Indexed by queue position: entry 0 holds the front of the queue.
    /// </summary>
    GameObject[] placeHolder;

    [Header("PlaceHolderInfo")]
    [SerializeField]
    float yPos;
    [SerializeField]
    float xRadius;
    [SerializeField]
    float normalScale;
    [SerializeField]
    float lastScale;
    [SerializeField]
    float spawnTime;
    [SerializeField]
    int numberOfPlaceHolder;
    [SerializeField]
    GameObject placeHolderPrefab;
    [SerializeField]
    GameObject lastPlaceHolderPrefab;

    /// <summary>
    /// Sum of spawnProbability over all types; it is computed in setup and scales the random draws.
    /// </summary>
    float totalWeight;

    public static SelectionManager instance;

    /// <summary>
    /// Front at index 0; fillUpQueue tops it up to one object per slot.
    /// </summary>
    List<SpaceObject> queue = new List<SpaceObject>();

    private void Start()
    {
        if (!instance) {
            instance = this;
        } else {
            Debug.LogError("Multiple Selectionmanagers in Scene");
        }
    }

    public IEnumerator setup() {
        setTotalWeight();
        yield return StartCoroutine(spawnPlaceHolder());
        fillUpQueue(false, true);
    }

    IEnumerator spawnPlaceHolder() {
        placeHolder = new GameObject[numberOfPlaceHolder];

        for (int i = 0; i < numberOfPlaceHolder; i++) {
            GameObject toSpawn = placeHolderPrefab;

            // Spreads the normal slots from -xRadius across the width left after the last slot.
            // Example: xRadius 2, lastScale 1 and four slots give a spacing of (4 - 1) / 3 = 1, so
            // x is -1.5, -0.5 and 0.5 for i from 0 to 2, with the last slot at 1.5.
            Vector2 pos = new Vector2(-xRadius + (xRadius * 2 - lastScale) / (numberOfPlaceHolder - 1) * (i + 0.5f), yPos);
            Vector3 scale = new Vector3(normalScale, normalScale, 1);
            // Slots are spawned left to right but stored right to left, so the last one spawned
            // lands at index 0.
            int queuePos = numberOfPlaceHolder - i - 1;
            if (i == numberOfPlaceHolder - 1) {
                toSpawn = lastPlaceHolderPrefab;
                pos = new Vector2(xRadius - (lastScale / 2f), yPos);
                scale = new Vector3(lastScale, lastScale, 1);
            }
            GameObject spawnedObject = Instantiate(toSpawn, Vector2.zero, Quaternion.identity, transform);
            spawnedObject.transform.localScale = Vector3.zero;
            spawnedObject.GetComponent<SpawnMover>().setup(pos, scale, spawnTime, transform);
            placeHolder[queuePos] = spawnedObject;
            // Each slot waits for spawnTime, so setup continues only after all slots have been
            // spawned.
            yield return new WaitForSeconds(spawnTime);
        }
    }

    void setTotalWeight() {
        totalWeight = 0;
        foreach(SpaceObjectData info in DataManager.getAllObjectTypes()) {
            totalWeight += info.spawnProbability;
        }
    }

    public SpaceObject getNextSpaceObject () {
        SpaceObject nextObject = null;
        if (queue.Count > 0) {
            nextObject = queue[0];
            queue.RemoveAt(0);
            // Refills right after the removal, so the queue stays full.
            fillUpQueue(false, false);
        }
        return nextObject;
    }

    public void fillUpQueue(bool deleteCurrent, bool load) { //load should be false when the player uses objects and true when the game starts or continues
        // With deleteCurrent the queued objects are destroyed and the whole row is drawn again.
        if (deleteCurrent) {
            foreach(SpaceObject oldOne in queue) {
                Destroy(oldOne.gameObject);
            }
            queue = new List<SpaceObject>();
        }

        List<SpaceObject.Type> typesToSpawn = new List<SpaceObject.Type>();

        if (load && SaveDataManager.hasSaveGameToContinueFrom()) {
            // A saved queue is spawned as stored, without topping it up to the slot count.
            typesToSpawn = SaveDataManager.current.currentGame.queue;
        } else {
            // Draws only as many types as there are free slots.
            for (int i = 0; i < placeHolder.Length - queue.Count; i++) {
                // Weighted pick that walks the cumulative weights until they reach the random
                // value. Example: with weights 3 and 1, a random value of 3.5 passes the first
                // type and picks the second. The index bound makes the last type the fallback.
                float random = Random.value * totalWeight;
                int weightIndex = 0;
                float weightToCrossedToTypeIndex = DataManager.getAllObjectTypes()[0].spawnProbability;

                while (random > weightToCrossedToTypeIndex && weightIndex < DataManager.getAllObjectTypes().Length - 1) {

                    weightIndex++;
                    weightToCrossedToTypeIndex += DataManager.getAllObjectTypes()[weightIndex].spawnProbability;
                }

                typesToSpawn.Add(DataManager.getAllObjectTypes()[weightIndex].type);

            }
        }



        spawnQueue(typesToSpawn);
        refreshQueuePosition();
       
    }

    void spawnQueue(List<SpaceObject.Type> typesToQueue) {

        foreach (SpaceObject.Type type in typesToQueue) {
            // New objects appear at the leftmost placeholder and then travel to their slots.
            GameObject newOne = Instantiate(DataManager.getSOInfo(type).prefab, placeHolder[placeHolder.Length - 1].transform.position, Quaternion.identity);
            queue.Add(newOne.GetComponent<SpaceObject>());
        }
    }

    void refreshQueuePosition() {
        for (int i = 0; i < numberOfPlaceHolder; i++) {
            // Needs at least numberOfPlaceHolder queued objects; any running move is stopped
            // before the new goTo starts.
            queue[i].transform.parent = placeHolder[i].transform;
            queue[i].StopAllCoroutines();
            queue[i].goTo(placeHolder[i].transform, false, Vector3.one, false);
        }
    }

    public static List<SpaceObject.Type> getCurrentQueue() {
        List<SpaceObject.Type> types = new List<SpaceObject.Type>();
        foreach (SpaceObject spaceObject in instance.queue) {
            types.Add(spaceObject.getObjectType());
        }
        return types;
    }
}
