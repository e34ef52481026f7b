/*
 * Builds the hexagonal ring of tiles and fills it with objects. generateMap computes hex positions
 * within a ring, drops excluded spots and sorts the rest by angle. It spawns the tiles one at a
 * time, then the center tile, then asks every Maptile to find its neighbours. spawnSpaceObjects
 * then places the level object on the center and each saved object on the tile at its saved
 * map-local position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Map : MonoBehaviour
{
    [SerializeField]
    GameObject TilePrefab;
    [SerializeField]
    GameObject CenterPrefab;
    [SerializeField]
    int radius;
    [SerializeField]
    int innerRadius;
    [SerializeField]
    Vector2[] tilesToRemove;

    [SerializeField]
    public Camera mapCamera;

    /// <summary>
    /// Singleton set in Awake; other components reach the map through it.
    /// </summary>
    public static Map instance;


    // Awake is called before any Start, so the StartManager finds the map
    void Awake()
    {
        if (!instance) {
            instance = this;
        } else {
            Debug.LogError("Multiple Maps in Scene");
        }
    }

    public IEnumerator generateMap () {

        List<Vector2> spawnPositions = new List<Vector2>();
        // Loops over a square grid of indices from -radius to radius; the corners fall outside the
        // circle and are skipped.
        for (int i = -radius; i <= radius; i++) {
            for (int j = -radius; j <= radius; j++) {
                float x = i;
                float y = j;
                // Converts the grid indices to hex coordinates with unit spacing. y is shifted by
                // half a step per column, then x is squeezed by sqrt(3)/2. For example, i=1, j=0
                // gives (0.866, 0.5), which lies at distance 1 from the origin.
                y += x * 0.5f;
                x *= Mathf.Sqrt(3) / 2;
                Vector2 newPos = new Vector2(x, y);
                // Keeps points between innerRadius and radius, each widened by 0.1 to absorb float
                // error. With innerRadius 0 the origin is excluded, which leaves room for the
                // center tile spawned later.
                if (newPos.magnitude < 0.1f + radius && newPos.magnitude > innerRadius + 0.1f) {

                    bool isInvalid = false;

                    foreach (Vector2 tileToRemove in tilesToRemove) {
                        // A removal entry matches any position within half a tile spacing.
                        if (Vector2.Distance(tileToRemove, newPos) < 0.5f) {
                            isInvalid = true;
                            break;
                        }
                    }
                    if (!isInvalid) {
                        spawnPositions.Add(new Vector2(x, y));
                    }
                 
                }
            }
        }

        // Sorting by angle makes the tiles appear in a sweep around the center instead of row by
        // row.
        spawnPositions.Sort(new ClockwiseVector2Comparer());

        foreach (Vector2 pos in spawnPositions) {
            GameObject newOne = Instantiate(TilePrefab, Vector2.zero, Quaternion.identity, transform);
            newOne.transform.localScale = Vector2.zero;
            newOne.GetComponent<SpawnMover>().setup(pos, Vector3.one, GameManager.getCombiningTime(), transform);
            // Each spawn waits only a quarter of the combining time, so a tile starts before the
            // previous one's animation has finished.
            yield return new WaitForSeconds(GameManager.getCombiningTime() / 4);
        }

        GameObject newCenter = Instantiate(CenterPrefab, Vector3.zero, Quaternion.identity, transform);
        // The prefab's own scale is read as the target before the next line zeroes it; swapping
        // the two lines would make zero the target.
        newCenter.GetComponent<SpawnMover>().setup(Vector2.zero, newCenter.transform.localScale, GameManager.getCombiningTime(), transform);
        newCenter.transform.localScale = Vector2.zero;

        // Waits slightly longer than one full combining time, so the last spawn animation has run
        // its whole duration before neighbours are searched.
        yield return new WaitForSeconds(GameManager.getCombiningTime() * 1.1f);

        foreach(Maptile tile in FindObjectsOfType<Maptile>()) {
            tile.findNeighbours();
        }
    }

    public IEnumerator spawnSpaceObjects(GameSaveData data) {
        CenterMapTile center = FindObjectOfType<CenterMapTile>();
        // The center is filled first with the saved level type.
        GameManager.instance.spawnObject(center, data.levelType, false, false, Vector2.zero);
        foreach(SpaceObjectSaveData spaceObjectData in data.allSpaceObjects) {
            yield return new WaitForSeconds(GameManager.getCombiningTime() / 4);
            // Saved positions are map-local and are converted to world space to look up the tile.
            Maptile tileToSpawnOn = GameManager.findTileAt(false, transform.localToWorldMatrix.MultiplyPoint(new Vector2(spaceObjectData.posX, spaceObjectData.posY)));
            GameManager.instance.spawnObject(tileToSpawnOn, spaceObjectData.objectType, false, false, Vector2.zero);
        }
        yield return new WaitForSeconds(GameManager.getCombiningTime());
    }

}
