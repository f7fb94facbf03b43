/*
 * Drives the car selection scene through a Session opened from the main menu, and reads the rupee
 * and price labels and the stat bar widths from GUI.drawn. The tests check that next and prev swap
 * which taxi object is active. They also check that playing a locked taxi first asks, and spends
 * rupees only when there are enough. Back and escape both return to level selection.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CarSelectionTests
{
	/// <summary>
	/// The rupee count is written after the Session has cleared its prefs file and before the menus
	/// are tapped, so car selection reads this value when it opens.
	/// </summary>
	static Session Open(int rupees = 0)
	{
		Session s = new Session();
		PlayerPrefs.SetInt("rupees", rupees);
		s.Do("wait 0.1", "tap Play", "wait 0.3", "tap FivePassenger", "wait 1");
		return s;
	}

	/// <summary>
	/// Counts only labels, in draw order; the tests use label 0 as the rupee count and label 1 as
	/// the price.
	/// </summary>
	static string Label(int index) => GUI.drawn.Where(d => d.kind == "label").ElementAt(index).text;
	/// <summary>
	/// Last takes the most recent draw of that bar, so a reading after a switch belongs to the
	/// current taxi.
	/// </summary>
	static float Bar(string stat = "steering") => GUI.drawn.Last(d => d.name == "Car Selection/bar_" + stat).rect.width;

	[Fact]
	public void NextAndPreviousSwitchTheTaxiWithItsLockPriceAndSpecs()
	{
		Session s = Open(30);
		Assert.Equal(("30", " 0"), (Label(0), Label(1)));
		float first = Bar(), engine = Bar("engine");
		s.Press("next");
		s.Do("wait 1");
		Assert.True(Session.Get("taxi2").activeSelf && !Session.Get("taxi1").activeSelf);
		Assert.True(s.Drawn("texture_lock"));
		Assert.Equal(("30", " 50"), (Label(0), Label(1)));
		Assert.True(Bar() > first && Bar("engine") > engine);
		s.Press("prev");
		Assert.True(Session.Get("taxi1").activeSelf && !s.Drawn("texture_lock"));
	}

	[Fact]
	public void PlayOnAnUnlockedTaxiSavesItAndLoadsTheLevel()
	{
		Session s = Open();
		Assert.Contains("load 4 Level 1", s.Press("play"));
		Assert.Equal(("taxi1", 17, 1, 250), (PlayerPrefs.GetString("selected_car"), PlayerPrefs.GetInt("steer"), PlayerPrefs.GetInt("engine"), PlayerPrefs.GetInt("carscore")));
	}

	[Fact]
	public void YesWithEnoughRupeesUnlocksTheTaxiAndKeepsThePriceTaken()
	{
		Session s = Open(60);
		s.Press("next");
		s.Press("play");
		Assert.True(s.Drawn("Dialog_Unlock_Car"));
		s.Press("Button_Yes");
		// Starting from 60 rupees, the price of 50 leaves 10, and car2 becomes 1.
		Assert.Equal((1, 10), (PlayerPrefs.GetInt("car2"), PlayerPrefs.GetInt("rupees")));
		s.Do("key escape", "tap FivePassenger", "wait 0.5");
		Assert.Equal("10", Label(0));
		s.Press("next");
		Assert.False(s.Drawn("texture_lock"));
	}

	[Fact]
	public void YesWithoutEnoughRupeesShowsNotEnoughCashAndNoCloses()
	{
		Session s = Open(20);
		s.Press("next");
		s.Press("play");
		s.Press("Button_Yes");
		Assert.True(s.Drawn("Dialog_Not_Enough_Cash") && !s.Drawn("Dialog_Unlock_Car"));
		s.Press("Button_Ok");
		Assert.False(s.Drawn("Dialog_Not_Enough_Cash"));
		Assert.Equal(0, PlayerPrefs.GetInt("car2"));
		s.Press("play");
		s.Press("Button_No");
		Assert.False(s.Drawn("Dialog_Unlock_Car"));
	}

	[Fact]
	public void BackAndEscapeLoadTheLevelSelection()
	{
		Assert.Contains("load 1 Level Selection Scene", Open().Press("back"));
		Assert.Contains("load 1 Level Selection Scene", Open().Print("key escape"));
	}
}
