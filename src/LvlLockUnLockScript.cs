/*
 * Swaps each locked level button for its unlocked twin, index for index, up to the cleared-level
 * count stored in PlayerPrefs.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using Soomla.Store;

public class LvlLockUnLockScript : MonoBehaviour {

	public GameObject[] lockedBtn;
	public GameObject[] unlockedBtn;

	void Awake () {
		Debug.Log (PlayerPrefs.GetInt ("Level"));
			for(int x=1;x<=PlayerPrefs.GetInt("Level");x++){

				lockedBtn[x-1].SetActive(false);
				unlockedBtn[x-1].SetActive(true);
			}


	
	}
	void Update () {

	
	}

}
