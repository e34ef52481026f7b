/*
 * Restore-purchases button that deactivates its own object on Awake.
 */
using UnityEngine;

public class IOSRestorePurchaseButton : ButtonEvent{

    void Awake() {
        gameObject.SetActive(false);
    }

    public void restorePurchase() {
        IAPManager.instance.RestorePurchases();
    }

}
