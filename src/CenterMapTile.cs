/*
 * Center tile of the map that merges only when every neighbour holds the same object type as
 * itself, and owns the visual links to those neighbours. findNeighbours rebuilds the neighbour
 * list from fixed local offsets, recolours those tiles and spawns one ConnectionEffect per
 * neighbour. refreshCenterNeigbourState then updates each neighbour's connectedToCenter flag and
 * each effect. Maptile.tryToCombineObjects falls back to the shared inst when a normal group
 * cannot combine.
 */
using System.Collections.Generic;
using UnityEngine;

public class CenterMapTile : Maptile
{

    [SerializeField]
    Vector2[] neighbourPositions;
    [SerializeField]
    Color color;
    [SerializeField]
    GameObject connectionEffectPrefab;

    List<ConnectionEffect> allEffects = new List<ConnectionEffect>();

    /// <summary>
    /// Shared singleton read by Maptile; only the first instance to run Start sets it, and later
    /// ones just log an error.
    /// </summary>
    public static CenterMapTile inst;

   
    private void Start() {
        if (!inst) {
            inst = this;
        } else {
            Debug.LogError("Multiple CenterMapTiles in Scene");
        }
    }

    public override bool tryToCombineObjects(bool givesScore) {

        bool allObjecstAreEqual = true;

        // The center itself goes into the list first, so a successful merge consumes it together
        // with its neighbours.
        List<Maptile> allTilesToCombine = new List<Maptile>();
        allTilesToCombine.Add(this);

        foreach(Maptile tile in neighbours) {
            allTilesToCombine.Add(tile);
            // The loop stops at the first neighbour whose type differs; an empty neighbour also
            // fails compareType.
            if (!compareType(tile)) {
                allObjecstAreEqual = false;
                break;
            }
        }
        if (allObjecstAreEqual) {

            SpaceObjectData levelInfo = DataManager.getSOInfo(containsObject.getObjectType());
            // Reaching a new level records the speed-run time for the next type before the merge
            // animation starts.
            SpeedRunManager.levelReached(levelInfo.nextType, true);

            if (levelInfo.nextType == SpaceObject.Type.blackhole) {
                MessageManager.instance.showMessage(true, MessageManager.MessageType.youWin, 1f);
            }

            StartCoroutine(combineObjects(allTilesToCombine, levelInfo, givesScore));
            return true;   
        }

        // Only a failed center merge checks for game over.
        GameManager.instance.checkGameover();

        return false;
    }

    public override void findNeighbours()
    {
        neighbours.Clear();

        // Old effects are destroyed before rebuilding, so repeated calls do not stack duplicate
        // connection visuals.
        foreach(ConnectionEffect effect in allEffects) {
            Destroy(effect.gameObject);
        }
        allEffects.Clear();

        foreach (Vector2 pos in neighbourPositions) {
            // Offsets are in map-local space and are converted through the map transform, so they
            // follow the map's position, rotation and scale.
            Maptile newNeighbour = GameManager.findTileAt(false, Map.instance.transform.localToWorldMatrix.MultiplyPoint(pos));
            if (newNeighbour) {
                neighbours.Add(newNeighbour);
                // The fade toward this tile's colour runs as a coroutine on the center, not on the
                // neighbour.
                StartCoroutine(newNeighbour.GetComponent<colorFlash>().setNormalColor(color));
            }
            
        }

        foreach(Maptile tile in neighbours) {
            GameObject newEffect = Instantiate(connectionEffectPrefab, Map.instance.transform);
            ConnectionEffect effect = newEffect.GetComponent<ConnectionEffect>();
            effect.setup(this, tile);
            allEffects.Add(effect);
        }
        // Runs after both lists are rebuilt, so the flags and effects see the new neighbours.
        refreshCenterNeigbourState();
    }

    public void refreshCenterNeigbourState() {
        foreach(Maptile tile in neighbours) {
            tile.refreshConnectionToCenter();
        }

        foreach(ConnectionEffect effect in allEffects) {
            effect.refreshState();
        }
    }

}
