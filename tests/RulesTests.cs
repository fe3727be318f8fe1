/*
 * Pins down the rules a run relies on by forcing states directly on the singletons and then
 * stepping or waiting. It covers robber shots, the bubble power-up, the dog gauge's easing and
 * speed-up, the score thresholds for obstacles, and intersections with their traffic light and
 * theme change. Running gives most tests a started game already one step in. The bubble test
 * builds its own Play instead, because it buys the power-up before StartRun.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the runs rest on: what a hit means, the bubble, the gauge, the obstacles'
/// thresholds and the intersections.</summary>
public class RulesTests
{
	/// <summary>
	/// Started plus one Step, so the score is 1 and input is live. Callers dispose the result
	/// through using.
	/// </summary>
	static Play Running()
	{
		var play = Play.Started();
		play.Step();
		return play;
	}

	[Fact]
	public void ABulletKillsByRobberyAndStopsItsRobber()
	{
		using (var play = Running())
		{
			// Setting the queue position to the player's own z spawns the robber level with the
			// player, so its bullet lands within a second.
			StageGenerator.instance.currentQueuePositionZ = play.Player.transform.position.z;
			StageGenerator.instance.SetRobberObstacle();
			play.Wait(1f);
			Assert.Equal(eDeadCause.DEAD_ROBBERY, play.Player.deadCause);
			var robber = Engine.Objects.Select(go => go.GetComponent<RobberObstacle>()).First(r => r != null && r.gameObject.activeSelf);
			// The robber that fired is flagged Killer, and its bullet is hidden after the hit.
			Assert.True(robber.Killer);
			Assert.False(robber.bulletObject.activeSelf);
		}
	}

	[Fact]
	public void TheBubbleAbsorbsOneHitAndBouncesBack()
	{
		// 200 coins make the Bubble power-up affordable.
		using (var play = new Play(1, Play.Played("soomla.balance.currency_coin", "200")))
		{
			play.Click("PowerUp");
			play.Click("Bubble");
			play.StartRun();
			Assert.True(PowerUpController.instance.bubbleBarrier.activeSelf);
			float lane = play.Player.transform.position.x;
			// Stepping into the blocked side: the bubble takes the hit instead of a death.
			play.Click(play.Blocked(-1) ? "leftButton" : "rightButton");
			play.Wait(0.6f);
			Assert.False(play.Player.isBump);
			// The hit uses up the power-up, setting the type back to none and hiding the barrier.
			Assert.Equal(ePowerUpType.POWER_UP_NONE, PowerUpController.type);
			Assert.False(PowerUpController.instance.bubbleBarrier.activeSelf);
			// The bounce leaves the player on an outer lane, x = 1 or -1, chosen by the same
			// Blocked(-1) check.
			Assert.Equal(play.Blocked(-1) ? 1f : -1f, play.Player.transform.position.x);
			// With the bubble gone, the same move now kills.
			play.Click(play.Blocked(-1) ? "leftButton" : "rightButton");
			play.Wait(0.6f);
			Assert.True(play.Player.isBump);
		}
	}

	[Fact]
	public void AScoringStepEasesTheGaugeToNoLessThanAFloorAndTheDogSpeedsUpEveryThirtyPoints()
	{
		using (var play = Running())
		{
			// A scoring move from 0.5 leaves about 0.44, a drop near 0.06. From 0.08 that drop
			// would give about 0.02, yet the value stays near 0.05, so the gauge keeps a floor
			// there.
			play.Player.progressBar.value = 0.5f;
			play.Click(play.Blocked(-1) ? "rightButton" : "leftButton");
			Assert.InRange(play.Player.progressBar.value, 0.44f, 0.443f);
			play.Wait(0.35f);
			play.Player.progressBar.value = 0.08f;
			play.Click(play.Blocked(-1) ? "rightButton" : "leftButton");
			Assert.InRange(play.Player.progressBar.value, 0.05f, 0.053f);
			play.Wait(0.35f);

			// Score 29 plus a step makes 30, raising increamentValue from 0.004 to 0.0045. At 59 →
			// 60 it goes from 0.0048 to 0.005.
			play.Player.score = 29;
			play.Player.increamentValue = 0.004f;
			play.Step();
			Assert.Equal(0.0045f, play.Player.increamentValue, 5);
			play.Player.score = 59;
			play.Player.increamentValue = 0.0048f;
			play.Step();
			Assert.Equal(0.005f, play.Player.increamentValue, 5);
		}
	}

	[Fact]
	public void ObstaclesComeOnlyAboveFiftyPointsAndTightenWithTheScore()
	{
		using (var play = Running())
		{
			StageGenerator stage = StageGenerator.instance;
			// At score 1, all 30 calls return 0, and nothing but queue members and buildings is
			// active.
			for (int i = 0; i < 30; i++) Assert.Equal(0, stage.ObstacleGenerator(0));
			Assert.DoesNotContain(Engine.Objects, go => go.GetComponent<PooledEntity>() != null && go.activeSelf
				&& !(go.GetComponent<PooledEntity>() is QueueController) && !(go.GetComponent<PooledEntity>() is BuildingController));

			// Each score is one below a threshold, and the Step brings it to 50, 100, 150 and 200.
			// The frequency maximum then reads 10, 9, 8 and 7, and the counter maximum moves from
			// 2 to 3 after 50.
			foreach (int score in new[] { 49, 99, 149, 199 })
			{
				play.Player.score = score;
				play.Step();
				Assert.Equal(score == 49 ? 10 : score == 99 ? 9 : score == 149 ? 8 : 7, stage.obstacleFrequencyMax);
				Assert.Equal(score == 49 ? 2 : 3, stage.obstacleCounterMax);
			}
			// Above fifty, 30 calls are enough to activate some pooled object other than queue
			// members and buildings.
			for (int i = 0; i < 30; i++) stage.ObstacleGenerator(0);
			Assert.Contains(Engine.Objects, go => go.GetComponent<PooledEntity>() != null && go.activeSelf && go.GetComponent<QueueController>() == null
				&& go.GetComponent<BuildingController>() == null);
		}
	}

	[Fact]
	public void AnIntersectionBringsCarsAndTheLightAndEveryThirdChangesTheTheme()
	{
		using (var play = Running())
		{
			StageGenerator stage = StageGenerator.instance;
			// The theme is kept from before any intersection, to show the first two leave it
			// unchanged.
			int theme = stage.buildingIndex;
			stage.CarObstacle();
			Assert.Equal(stage.currentGroundPositionZ, CarObstacle.instance.transform.position.z);
			// After 5.1 s the light has been triggered to change. Its texture matches the flag:
			// index 1 when trafficLight is true, 0 when false.
			play.Wait(5.1f);
			Assert.Contains("trigChange", CarObstacle.instance.anim.triggers);
			Assert.Same(CarObstacle.instance.trafficTexture[CarObstacle.instance.trafficLight ? 1 : 0],
				CarObstacle.instance.trafficLightGO.GetComponent<Renderer>().material.mainTexture);
			stage.CarObstacle();
			Assert.Equal(theme, stage.buildingIndex);
			// The third intersection switches to availableTheme[1].
			stage.CarObstacle();
			Assert.Equal(stage.availableTheme[1], stage.buildingIndex);
		}
	}
}
