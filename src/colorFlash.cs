/*
 * Tints a sprite. flash jumps to flashColor and fades back to normalColor over flashTime, while
 * setNormalColor fades to a new base colour over the combining time. ClockwiseVector2Comparer
 * orders vectors by the angle Atan2(x, y); Map uses it to sort tile spawns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class colorFlash : MonoBehaviour
{

    [SerializeField]
    Color normalColor;
    [SerializeField]
    Color flashColor;
    [SerializeField]
    float flashTime;

    SpriteRenderer thisRenderer;

    // Start is called before the first frame update
    void Start()
    {
        thisRenderer = GetComponent<SpriteRenderer>();
    }

    public void flash() {
        // Stopping all coroutines restarts a running flash, and also ends a setNormalColor fade
        // that runs on this component.
        StopAllCoroutines();
        StartCoroutine(flashRoutine());
    }

    IEnumerator flashRoutine() {
        float timeCrossed = 0;

        while (timeCrossed < flashTime) {
            yield return null;
            timeCrossed += Time.deltaTime;
            thisRenderer.color = Color.Lerp(flashColor, normalColor, timeCrossed / flashTime);
        }
        thisRenderer.color = normalColor;

    }

    public IEnumerator setNormalColor(Color color) {
        normalColor = color;
        float timeDone = 0;
        while (thisRenderer.color != normalColor) {
            timeDone += Time.deltaTime;
            // The Lerp factor grows with time while each step starts from the current colour, so
            // the fade speeds up. It ends once the factor reaches 1 and the colour equals the
            // target exactly.
            thisRenderer.color = Color.Lerp(thisRenderer.color, normalColor, timeDone / GameManager.getCombiningTime());
            yield return null;
        }
    }
}

public class ClockwiseVector2Comparer : IComparer<Vector2> {
    public int Compare(Vector2 v1, Vector2 v2) {
        // Passing the arguments as (x, y) measures the angle from +y toward +x, from -pi to pi.
        // Ascending order therefore runs down, left, up, right, which is clockwise starting just
        // past straight down.
        return Mathf.Atan2(v1.x, v1.y).CompareTo(Mathf.Atan2(v2.x, v2.y));
    }
}
