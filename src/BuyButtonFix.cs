/*
 * On Awake, destroys the iOS unlock button's object if it is assigned.
 */
using UnityEngine;

public class BuyButtonFix : MonoBehaviour {
	
	public UIButton buttonUnlock;
	public UIButton buttonUnlockDonateAndroid;
	public UIButton buttonUnlockiOS;
	
	void Awake () {
		if (buttonUnlockiOS)
			Destroy(buttonUnlockiOS.gameObject);
	}
	
}
