/// <summary>
/// The places in the game where AdsManager.ShowAds may show an ad.
/// </summary>
public enum Location
{
	MainMenu,
	Garage,
	Loading,
	Pause,
	MissionEnd,
	Quit,
	MoreGames
}
