/*
 * Opens level selection from a fresh Session and taps each mode. FivePassenger loads car selection
 * and stores Mode, MaxEarning and level. TenPassenger and FreeMode show the locked dialog unless
 * their unlock key holds "yes".
 */
using UnityEngine;
using Xunit;

public class LevelSelectionTests
{
	static Session Open(string unlock = null)
	{
		Session s = new Session();
		// The unlock key is written after the Session clears its prefs and before the scene opens.
		if (unlock != null) PlayerPrefs.SetString(unlock, "yes");
		s.Do("wait 0.1", "tap Play", "wait 0.3");
		return s;
	}

	[Fact]
	public void FivePassengersStoresItsModeAndOpensCarSelection()
	{
		Session s = Open();
		Assert.Contains("load 2 Car Selection Scene", s.Print("tap FivePassenger"));
		// The defaults of 9 tell a stored 0 apart from a missing key.
		Assert.Equal((0, 0, 4), (PlayerPrefs.GetInt("Mode", 9), PlayerPrefs.GetInt("MaxEarning", 9), PlayerPrefs.GetInt("level")));
	}

	[Theory]
	[InlineData("TenPassenger", "UnlockTenPassengerMode", 1, 1, 5)]
	[InlineData("FreeMode", "UnlockFreePassengerMode", 0, 2, 6)]
	public void ALockedModeShowsTheLockedDialogUntilItIsUnlocked(string button, string unlock, int mode, int maxEarning, int level)
	{
		Session s = Open();
		Assert.DoesNotContain("load 2 Car Selection Scene", s.Print("tap " + button));
		Assert.True(s.Drawn("Dialog_Level_Locked"));
		Assert.Contains("sound Sounds/click", s.Press("Button_Ok"));
		Assert.False(s.Drawn("Dialog_Level_Locked"));

		s = Open(unlock);
		Assert.Contains("load 2 Car Selection Scene", s.Print("tap " + button));
		// Each unlocked mode stores its own Mode, MaxEarning and level triple before car selection
		// loads.
		Assert.Equal((mode, maxEarning, level), (PlayerPrefs.GetInt("Mode", 9), PlayerPrefs.GetInt("MaxEarning"), PlayerPrefs.GetInt("level")));
	}

	[Fact]
	public void BackLoadsTheMainMenu()
	{
		Assert.Contains("load 0 Main Menu", Open().Print("tap Back"));
	}
}
