/*
 * Runs GameTimer on its own, against a probe on an object named Main Camera tagged GamePlay that
 * records the value passed to SetGameOverWithCrash. Frames while paused do not count: 5 plus 4.8
 * stays under the 10 set by SetTimeDuration, and 0.4 more crosses it and passes 2.
 */
using Host;
using UnityEngine;
using Xunit;

public class GameTimerTests
{
	class GamePlayProbe : MonoBehaviour
	{
		public int crash;
		void SetGameOverWithCrash(int val) { crash = val; }
	}

	[Fact]
	public void TimeUpFiresOnceTheDurationHasPassedAndNotWhilePaused()
	{
		new Session();
		GamePlayScript.isGameOver = false;
		GamePlayProbe probe = new GameObject("Main Camera") { tag = "GamePlay" }.AddComponent<GamePlayProbe>();
		GameObject prefab = new GameObject("GameTimer");
		prefab.AddComponent("GameTimer");
		GameTimer timer = (GameTimer)((GameObject)Object.Instantiate(prefab, Vector3.zero, Quaternion.identity)).GetComponent("GameTimer");
		prefab.SetActive(false);
		timer.SetTimeDuration(10);
		timer.StartTime();
		GameHost.Frames(5);
		timer.Pause();
		GameHost.Frames(20);
		Assert.Equal(0, probe.crash);
		timer.Resume();
		GameHost.Frames(4.8f);
		Assert.Equal(0, probe.crash);
		GameHost.Frames(0.4f);
		Assert.Equal(2, probe.crash);
	}
}
