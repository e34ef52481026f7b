/*
 * Base map tile that holds at most one object and merges groups of equal objects.
 * tryToCombineObjects gathers the connected group of same-type tiles by a recursive flood fill
 * over neighbours. If the group reaches the type's amountToCombine it is combined; otherwise the
 * center tile gets to try. combineObjects pulls the group's objects onto this tile, awards score,
 * spawns the next type here and blocks placing during the animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Maptile : MonoBehaviour
{

    protected SpaceObject containsObject;

    [SerializeField]
    bool interactable;

    [SerializeField]
    bool connectedToCenter;

    /// <summary>
    /// Filled by findNeighbours; CenterMapTile overrides how the list is built.
    /// </summary>
    protected List<Maptile> neighbours = new List<Maptile>();

    private void Start()
    {   
        findNeighbours();
    }

    public virtual void findNeighbours() {
        neighbours.Clear();

        // Counts any tile collider within radius 1 of this tile, which at unit hex spacing covers
        // the adjacent tiles; the tile's own collider is skipped below.
        Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, 1f, LayerMask.GetMask("Tiles"));
        foreach (Collider2D c in cols) {
            Maptile tile = c.GetComponent<Maptile>();
            if (c.gameObject != gameObject && tile != null) { 
                neighbours.Add(tile);
            }
        }
    }

    public IEnumerator removeObject(Transform targetTransform, float waitTime) {
        SpaceObject tempObject = containsObject;
        // The slot is cleared at once, so the tile reads as empty during the wait while the object
        // only moves after waitTime.
        containsObject = null;
        yield return new WaitForSeconds(waitTime);
        if (tempObject) {
            tempObject.goTo(targetTransform, true, Vector3.zero, false);
        }

    }

    public bool doesContain() {
        // Unity's bool conversion gives false when the object is null or destroyed.
        return containsObject;
    }

    public bool compareType(Maptile otherTile) {

        // Both tiles must hold an object; two empty tiles never match.
        if (doesContain() && otherTile.doesContain() && containsObject.getObjectType() == otherTile.containsObject.getObjectType()) {
            return true;
        }

        return false;
    }

    public virtual bool tryToCombineObjects(bool givesScore) {

        List<Maptile> allToCombine = new List<Maptile>();

        addAllNeighboursToCombine(this, allToCombine);

        SpaceObjectData levelInfo = DataManager.getSOInfo(containsObject.getObjectType());

        // A group connected to the center cannot merge here, however large it is. Example: with
        // amountToCombine 3, a placed tile plus two equal adjacent tiles gives a count of 3, which
        // combines.
        if (allToCombine.Count >= levelInfo.amountToCombine && !connectedToCenter) {
            StartCoroutine(combineObjects(allToCombine, levelInfo, givesScore));
            return true;
        }
        // Every group that fails still lets the center try, so a placement anywhere can trigger a
        // center merge.
        return CenterMapTile.inst.tryToCombineObjects(givesScore);
    }

    void addAllNeighboursToCombine(Maptile tile, List<Maptile> allToCombine) {

        if (!allToCombine.Contains(tile)) {
            allToCombine.Add(tile);
        }

        foreach(Maptile neighbour in tile.neighbours) {
            // Each neighbour is compared with the tile it was reached from; because every added
            // tile shares that type, the whole group has the starting tile's type.
            if (neighbour.compareType(tile) && !allToCombine.Contains(neighbour) && !neighbour.connectedToCenter) {
                allToCombine.Add(neighbour);
                addAllNeighboursToCombine(neighbour, allToCombine);
            }
        }
    }

    public IEnumerator combineObjects(List<Maptile> allToCombine, SpaceObjectData info, bool givesScore) {

        // Placing is blocked during the merge and stays blocked when spawnObject returns true.
        GameManager.setCanPlace(false);
        foreach(Maptile tile in allToCombine) {
            // All removal coroutines run on this tile, and every object moves toward this tile's
            // transform.
            StartCoroutine(tile.removeObject(transform, GameManager.getCombiningTime()));
        }
        yield return new WaitForSeconds(GameManager.getCombiningTime());

        if (givesScore) {
            ScoreManager.instance.addScoreForCombiningObjects(info.type, allToCombine.Count, this);
        }

        bool canCombine = GameManager.instance.spawnObject(this, info.nextType, false, true, transform.position);
        GameManager.setCanPlace(!canCombine);

        colorFlash flash = GetComponent<colorFlash>();
        if (flash) {
            flash.flash();
        }
    }

    public void setContainingObject(SpaceObject newObject) {
        containsObject = newObject;
    }

    public SpaceObject.Type getContainingObjectType() {
        return containsObject.getObjectType();
    }

    public bool isTileInteractable() {
        return interactable;
    }

    public List<Maptile> getNeigbours() {
        return neighbours;
    }

    public void refreshConnectionToCenter() {
        // True only when this tile holds the same type as the center.
        connectedToCenter = compareType(CenterMapTile.inst);
    }
}
