/*
 * Holds the handlers for menu and level buttons. Most play the tap sound and then load a fixed
 * scene by name. The purchase, replay and next-level buttons choose their action from the name of
 * the scene that is currently loaded. Levels run in a chain from HandballLvl1 to HandballLvl5, and
 * "next" after the fifth goes back to the level select scene.
 */
using UnityEngine;
using Soomla.Store;


public class ButtonScript : MonoBehaviour
{

		public AudioSource audTap;
		
		public ButtonScript ()
		{
		}

		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
		}

		public void btnRP ()
		{
				// Nothing comes back from this call; any outcome is reported through the store
				// events that BillingScript subscribes to.
				SoomlaStore.RestoreTransactions ();
		}

		public void btnIAP ()
		{
				// Each level scene offers the unlock for the level after it. HandballLvl5 and
				// non-level scenes match no case, so the button does nothing there. Any exception
				// from BuyItem is logged and then swallowed.
				switch (Application.loadedLevelName) {
				case "HandballLvl1":
						try {
								StoreInventory.BuyItem (IAPAssetsScript.ULVL2_LTVG.ItemId);
						} catch {
								Debug.Log ("Error");
						}
						break;
				case "HandballLvl2":
						try {
								StoreInventory.BuyItem (IAPAssetsScript.ULVL3_LTVG.ItemId);
						} catch {
								Debug.Log ("Error");
						}
						break;
				case "HandballLvl3":
						try {
								StoreInventory.BuyItem (IAPAssetsScript.ULVL4_LTVG.ItemId);
						} catch {
								Debug.Log ("Error");
						}
						break;
				case "HandballLvl4":
						try {
								StoreInventory.BuyItem (IAPAssetsScript.ULVL5_LTVG.ItemId);
						} catch {
								Debug.Log ("Error");
						}
						break;
				}
		}

		public void btnPlay ()
		{
				audTap.Play ();
				Application.LoadLevel ("LevelSelectScene");
		}

		public void btnMenu ()
		{
				audTap.Play ();
				Application.LoadLevel ("MenuScene");
		}

		public void btnLvl1 ()
		{
				audTap.Play ();
				Application.LoadLevel ("HandballLvl1");
		}

		public void btnLvl2 ()
		{
				audTap.Play ();
				Application.LoadLevel ("HandballLvl2");
		}

		public void btnLvl3 ()
		{
				audTap.Play ();
				Application.LoadLevel ("HandballLvl3");
		}

		public void btnLvl4 ()
		{
				audTap.Play ();
				Application.LoadLevel ("HandballLvl4");
		}

		public void btnLvl5 ()
		{
				audTap.Play ();
				Application.LoadLevel ("HandballLvl5");
		}

	    public void btnReplay() {
				audTap.Play ();
				// Reloads the current level by name; a scene outside the five levels matches no
				// case and only plays the tap sound.
				switch (Application.loadedLevelName) {
		case "HandballLvl1":
				Application.LoadLevel ("HandballLvl1");
						break;
		case "HandballLvl2":
				Application.LoadLevel ("HandballLvl2");
						break;
		case "HandballLvl3":
				Application.LoadLevel ("HandballLvl3");
						break;
		case "HandballLvl4":
				Application.LoadLevel ("HandballLvl4");
						break;
		case "HandballLvl5":
				Application.LoadLevel ("HandballLvl5");
						break;
				}
		}
	public void btnNextLvl(){
				audTap.Play ();
				// Advances one level; from HandballLvl5 it returns to LevelSelectScene instead.
				switch (Application.loadedLevelName) {
				case "HandballLvl1":
						Application.LoadLevel ("HandballLvl2");
						break;
				case "HandballLvl2":
						Application.LoadLevel ("HandballLvl3");
						break;
				case "HandballLvl3":
						Application.LoadLevel ("HandballLvl4");
						break;
				case "HandballLvl4":
						Application.LoadLevel ("HandballLvl5");
						break;
				case "HandballLvl5":
						Application.LoadLevel ("LevelSelectScene");
						break;
				}
			
		}

}
