/*
 * Checks the main menu from a fresh Session. It covers the voice at start and the menu music five
 * seconds later, the Play button's pressed sprite and delayed load, and the More, Leaderboard,
 * Settings, Sound and rate dialog actions. Most tests use tap and wait commands. The Play test
 * sets Input fields and steps the Engine by hand, so the mouse-down frame and the mouse-up frame
 * can be checked apart.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void StartPlaysTheVoiceAtOnceAndTheMusicFiveSecondsLater()
	{
		Session s = new Session();
		Assert.Contains("sound Sounds/voice", s.Print("wait 0.1"));
		Assert.DoesNotContain("sound Sounds/menu music", s.Print("wait 4.8"));
		Assert.Contains("sound Sounds/menu music", s.Print("wait 0.2"));
	}

	[Fact]
	public void PlayShowsItsPressedSpriteAndLoadsTheLevelSelectionAfterTheClick()
	{
		Session s = new Session();
		s.Do("wait 0.1");
		SpriteRenderer play = Session.Get("Play").GetComponent<SpriteRenderer>();
		// Pressing at this point on the default 800 by 480 screen hits Play; one frame with the
		// mouse down shows the pressed sprite and plays the click.
		Input.mousePosition = new Vector3(400, 264, 0);
		Input.mouseDown = true;
		Engine.Step(1 / 30f);
		Input.mouseDown = false;
		Assert.Equal("Main Menu/Play_pressed", play.sprite.name);
		Assert.Contains("sound Sounds/click", s.Out);
		Input.mouseUp = true;
		Engine.Step(1 / 30f);
		Input.mouseUp = false;
		Assert.Equal("Main Menu/Play", play.sprite.name);
		// The load comes between 0.1 and 0.2 seconds after the mouse is released.
		Assert.DoesNotContain("load 1 Level Selection Scene", s.Print("wait 0.1"));
		Assert.Contains("load 1 Level Selection Scene", s.Print("wait 0.1"));
	}

	[Fact]
	public void MoreOpensTheStoreAndLeaderboardLogs()
	{
		Session s = new Session();
		Assert.Contains("url market://search?q=pub:Aldanor", s.Print("wait 0.1", "tap More"));
		Assert.Contains("leader board", s.Print("tap Leaderboard"));
	}

	[Fact]
	public void SettingsStoresTheDrivingStyleAndCloses()
	{
		Session s = new Session();
		s.Do("wait 0.1", "tap Settings");
		Assert.True(Session.Get("DrivingStyle").activeSelf);
		s.Do("tap Tilt");
		Assert.Equal(1, PlayerPrefs.GetInt("steering"));
		Assert.False(Session.Get("DrivingStyle").activeSelf);
		s.Do("tap Settings", "tap Steering");
		// The default of 5 shows that Steering stores 0 rather than leaving the key unset.
		Assert.Equal(0, PlayerPrefs.GetInt("steering", 5));
		Assert.False(Session.Get("DrivingStyle").activeSelf);
	}

	[Fact]
	public void SoundStopsAndRestartsTheMusic()
	{
		Session s = new Session();
		SpriteRenderer sound = Session.Get("Sound").GetComponent<SpriteRenderer>();
		// Waiting past the five-second music start ensures there is music to stop.
		s.Do("wait 5.1");
		Assert.Contains("stop Sounds/menu music", s.Print("tap Sound"));
		Assert.Equal("Main Menu/sound2", sound.sprite.name);
		Assert.Contains("sound Sounds/menu music", s.Print("tap Sound"));
		Assert.Equal("Main Menu/sound1", sound.sprite.name);
	}

	[Fact]
	public void RateUsOpensTheDialogAndLaterClosesIt()
	{
		Session s = new Session();
		s.Do("wait 0.1", "tap RateUs");
		Assert.True(s.Drawn("Dialog_RateUs"));
		s.Press("Button_Later");
		Assert.False(s.Drawn("Dialog_RateUs"));
	}

	[Fact]
	public void TheRateDialogOpensByItselfOnTheSecondReturn()
	{
		Session s = new Session();
		// With rateus at 2 the dialog opens by itself and the counter goes back to 0.
		PlayerPrefs.SetInt("rateus", 2);
		s.Do("wait 0.1");
		Assert.True(s.Drawn("Dialog_RateUs"));
		Assert.Equal(0, PlayerPrefs.GetInt("rateus", 5));
	}
}
