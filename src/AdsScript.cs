using UnityEngine;
using GoogleMobileAds.Api;

public class AdsScript : MonoBehaviour
{
	BannerView bannerView;
	AdRequest adRequest;

	//Advertisement
	string adUnitId = "ca-app-pub-0000000000000000/0000000000";

	// Use this for initialization
	void Start ()
	{

		// Create a standard banner at the bottom of the screen.
		adRequest = new AdRequest.Builder ().Build ();
		// Standard-size banner anchored to the bottom edge, loaded once when this object starts.
		bannerView = new BannerView (adUnitId, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd (adRequest);

	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
