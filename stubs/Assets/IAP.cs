// Stand-in for the app-store billing object that a menu scene names "IAP" (GUIAction's cart button sends
// it Restore). Billing is not rebuilt: it answers unpaid, so nothing is restored or unlocked. Only a
// test's own call may mark the purchase made; then Restore unlocks the menu's pictures (menustars.Unlock).
using UnityEngine;

public class IAP : MonoBehaviour {
	internal bool purchased;

	public void Restore() {
		if (!purchased) {
			Debug.Log("IAP: no purchase to restore");
			return;
		}
		((menustars)FindObjectOfType(typeof(menustars))).Unlock();
	}
}
