/*
 * Boots the advertising networks and then hands off to the first real scene, living on as a single
 * object that survives scene loads. Awake sets up the instance that other scripts reach through
 * Instance, Start configures Unity Ads and AdColony before loading nextLevelName, and ShowAds
 * picks a network per screen location. The More Games case also sets the isMoreGames flag, which
 * other screens read to ignore the Escape key for a while.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{

	public string UnityadsGameId;
	public string bundleVersion;
	public string AdcolonyAppId;
	public string AdcolonyZone;
	public bool adsInMainMenu;
	public bool adsInGarage;
	public bool adsInPreview;
	public bool adsAtPause;
	public bool adsAtMissionEnd;
	public bool adsAtQuit;
	[System.NonSerialized]
	public bool isMoreGames;
	public string nextLevelName;
	public GameObject chartboostPrefab;

	public static AdsManager Instance { get; private set; }


	void Awake ()
	{
		// The Chartboost object is parented under this one, so it shares this object's lifetime
		// across scene loads.
		if(chartboostPrefab){
			GameObject cbMgr = Instantiate(chartboostPrefab,Vector3.zero,Quaternion.identity) as GameObject;
			cbMgr.transform.parent = transform;
			cbMgr.name = "Chartboost";
		}
		// Only the first instance survives; any later copy destroys its own object here.
		if (Instance) {		
			DestroyImmediate (gameObject);
			return;		
		}	
		DontDestroyOnLoad (gameObject);	
		Instance = this;
	}

	void Start ()
	{
		// Both networks are set up before the next scene loads, so later scenes can call ShowAds.
		Advertisement.Initialize (UnityadsGameId);
		AdColony.Configure (bundleVersion, AdcolonyAppId, AdcolonyZone);
		Application.LoadLevel (nextLevelName);
	}

	public void ShowAds (Location loc)
	{	
		switch (loc) {
			
		case Location.MainMenu:
			if (adsInMainMenu) {
				// The main menu prefers an AdColony video and uses a Chartboost interstitial only
				// when no video is ready in the zone.
				if(AdColony.IsVideoAvailable(AdcolonyZone)){
					AdColony.ShowVideoAd(AdcolonyZone);
				}else{
					Chartboost.showInterstitial (CBLocation.Default);
				}
			}
			break;
		case Location.Garage:
			if (adsInGarage) {				
				Chartboost.showInterstitial (CBLocation.Default);
			}
			break;		
		case Location.Loading:
			if (adsInPreview) {
				Chartboost.showInterstitial (CBLocation.Default);
			}
			break;		
		case Location.Pause:
			if (adsAtPause) {
				Chartboost.showInterstitial (CBLocation.Default);
			}
			break;
		case Location.MissionEnd:
			if (adsAtMissionEnd) {
				Chartboost.showInterstitial (CBLocation.Default);
			}
			break;
		case Location.Quit:
			if(adsAtQuit){
				if(Advertisement.IsReady())
					Advertisement.Show();
				// The quit runs 2.5 seconds later whether or not a Unity ad was shown.
				Invoke ("ExitFromApp", 2.5f);
			}
			break;	

		// This case does not check any of the per-location flags.
		case Location.MoreGames:
			isMoreGames = true;
			//Show UnityAds
			if(Advertisement.IsReady())
				Advertisement.Show();
			//Show Chartboost
			Chartboost.showMoreApps(CBLocation.Default);
			StartCoroutine ("DisableMoreGames");
			break;
		}
	}

	/// <summary>
	/// Clears isMoreGames 60 seconds after More Games is opened; until then ExitByEscBtn ignores
	/// Escape.
	/// </summary>
	IEnumerator DisableMoreGames(){
		yield return new WaitForSeconds (60.0f);
		isMoreGames = false;
	}

	#region Activities
	void ExitFromApp(){
		Application.Quit ();
	}
	#endregion


}
