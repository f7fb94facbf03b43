// A plain stand-in for the ads and Google Play manager: it prints what it would show or hide.
using UnityEngine;

public class DaldaLorAdsManager
{
	public static DaldaLorAdsManager Instance = new DaldaLorAdsManager();

	public void ShowAd(GameState state)
	{
		Debug.Log("ad " + state);
	}

	public void ShowLeaderboard()
	{
		Debug.Log("leaderboard");
	}

	public void HideGplus()
	{
		Debug.Log("hide gplus");
	}
}
