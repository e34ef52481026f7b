/*
 * Runs the speed-run timer and compares it with the best time recorded for reaching each object
 * type. Update advances the time only while the player can play. levelReached stores a new best
 * for the reached type when the current time beats it and shows the next type's icon. It can also
 * spawn a floating difference label, and it switches the comparison to the next type's best time.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SpeedRunManager : MonoBehaviour
{
    /// <summary>
    /// Seconds elapsed in the current game; StartManager restores it from the save.
    /// </summary>
    float time;

    [SerializeField]
    Image spaceObjectIcon;
    [SerializeField]
    TextMeshProUGUI timeText;
    [SerializeField]
    TextMeshProUGUI fastestTimeText;
    [SerializeField]
    Color fastColor;
    [SerializeField]
    Color slowColor;
    [SerializeField]
    GameObject timeDifferencePrefab;

    /// <summary>
    /// Best time for the type the player is working toward; the shown difference is time minus this
    /// value.
    /// </summary>
    float currentFastestTime;

    public static SpeedRunManager instance;

    private void Awake() {
        if (!instance) {
            instance = this;
        } else {
            Debug.LogError("Multiple SpeedRunManagers in the scene");
        }
    }

    public static void levelReached(SpaceObject.Type levelType, bool spawnParticle) {
        SpaceObjectData levelInfo = DataManager.getSOInfo(levelType);
        SpaceObjectData nextLevelInfo = DataManager.getSOInfo(levelInfo.nextType);
        instance.spaceObjectIcon.sprite = nextLevelInfo.UIIcon;

        TimeData dataOfCurrentType = TimeData.getTimeDataOfType(levelType);

        // A best time can only be lowered.
        if (instance.time < dataOfCurrentType.fastestTime) {
            dataOfCurrentType.fastestTime = instance.time;
        }

        // currentFastestTime still holds this type's previous best, so a new record shows as a
        // negative difference in the fast colour.
        if (spawnParticle && IAPManager.hasFullVersion()) {
            GameObject differenceObject = Instantiate(instance.timeDifferencePrefab, instance.fastestTimeText.transform.position, Quaternion.identity, instance.fastestTimeText.transform);
            differenceObject.GetComponent<TimeDifference>().setup(getTimeDiffColor(), DataManager.floatToMMDD(getTimeDifference(), true, true));
        }

        instance.currentFastestTime = TimeData.getTimeDataOfType(nextLevelInfo.type).fastestTime;
        instance.refreshTimeText();
    }

    static float getTimeDifference() {
        return instance.time - instance.currentFastestTime;
    }

    static Color getTimeDiffColor() {

        // A difference of zero counts as slow; only being strictly ahead of the best shows the
        // fast colour.
        if (getTimeDifference() >= 0) {
            return instance.slowColor;
        } else {
            return instance.fastColor;
        }
        
    }

    private void Update() {

        if (GameManager.canPlayerPlay()) {
            time += Time.deltaTime;
            refreshTimeText();
        }

    }

    void refreshTimeText() {
        timeText.text = DataManager.floatToMMDD(time, false, false);
        float difference = getTimeDifference();
        fastestTimeText.text = DataManager.floatToMMDD(difference, true, false);
        fastestTimeText.color = getTimeDiffColor();
    }

    public static float getTime() {
        return instance.time;
    }

    /// <summary>
    /// The text refreshes at once, so a restored time shows before play starts.
    /// </summary>
    public static void setTime(float to) {
        instance.time = to;
        instance.refreshTimeText();
    }
}
