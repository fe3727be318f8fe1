/*
 * Places one obstacle, power-up or bone a set number of queue slots ahead of the player, steps
 * into or past it, advances time, and checks the player's state, the obstacle's motion and the
 * coins.
 */
using UnityEngine;
using Xunit;

/// <summary>Obstacles, power-ups and bones, placed in the next queue slot.</summary>
public class ObstacleTests
{
	/// <summary>
	/// Moves the queue position the given number of slots past the player and runs the placing
	/// method. It then returns the last active T that lies within 0.1 of one QueueDistance behind
	/// the queue position as it stands afterwards, so each placing method must advance the position
	/// by one slot. For example, with ahead 1 and the player at z, the object sought lies near z +
	/// QueueDistance.
	/// </summary>
	static T Next<T>(Play play, System.Action place, int ahead = 1) where T : Component
	{
		StageGenerator.instance.currentQueuePositionZ = play.Player.transform.position.z + ahead * Scenes.QueueDistance;
		place();
		T found = null;
		foreach (GameObject go in Engine.Objects)
		{
			T c = go.GetComponent<T>();
			if (c != null && go.activeInHierarchy && System.Math.Abs(go.transform.position.z - StageGenerator.instance.currentQueuePositionZ + Scenes.QueueDistance) < 0.1f) found = c;
		}
		return found;
	}

	/// <summary>
	/// An x of zero steps right.
	/// </summary>
	static void StepTo(Play play, float x)
	{
		play.Click(x < 0 ? "leftButton" : "rightButton");
		play.Wait(0.3f);
	}

	[Fact]
	public void ObstaclesTossShootRiseAndUppercut()
	{
		using (var play = Play.Started())
		{
			var trap = Next<TrapObstacle>(play, StageGenerator.instance.SetTrapObstacle);
			StepTo(play, trap.transform.position.x);
			// The trap tosses the player above y 1 and stops movement; within a second both end
			// and the trap is hidden.
			Assert.False(play.Player.isMoveEnabled);
			Assert.True(play.Player.playerChar.transform.position.y > 1f);
			play.Wait(1f);
			Assert.True(play.Player.isMoveEnabled);
			Assert.False(trap.gameObject.activeSelf);

			// Three slots ahead, the robber stands at x -2 and within 0.3 seconds has fired a
			// bullet moving toward higher x.
			var robber = Next<RobberObstacle>(play, StageGenerator.instance.SetRobberObstacle, 3);
			Assert.Equal(-2f, robber.transform.position.x);
			play.Wait(0.3f);
			Assert.True(robber.bulletObject.activeSelf);
			Assert.True(robber.bulletObject.transform.position.x > -2f);

			var sewer = Next<SewerObstacle2>(play, StageGenerator.instance.SetSewerObstacle, 2);
			Transform man = sewer.transform.Find("SewerMan");
			float down = man.localPosition.y;
			play.Wait(2.5f);
			Assert.True(man.localPosition.y > down);

			var uppercut = Next<UppercutObstacle>(play, StageGenerator.instance.SetUppercutObstacle);
			Assert.Equal(0f, uppercut.transform.position.x);
			play.Wait(1.5f);
			Assert.True(uppercut.anim[uppercut.Victim].transform.position.y > 5f);
			// Stepping to the victim's side causes no bump at first; 2.5 seconds later it ends as
			// an uppercut death.
			StepTo(play, uppercut.Victim == 0 ? -1 : 1);
			Assert.False(play.Player.isBump);
			play.Wait(2.5f);
			Assert.Equal(eDeadCause.DEAD_UPPERCUT, play.Player.deadCause);
			Assert.True(play.Player.isBump);
		}
	}

	[Fact]
	public void PowerUpsCostCoinsAndTheWhistleStopsTheDogForFiveSeconds()
	{
		using (var play = new Play(1, Play.Played("soomla.balance.currency_coin", "160")))
		{
			play.Click("PowerUp");
			Assert.False(PowerUpController.instance.bubbleButton.isEnabled);
			play.Click("Whistle");
			// 160 coins less the whistle's price leaves 10, which is both stored and shown; the
			// bubble is already unaffordable at 160, and the coin power-up at 10.
			Assert.Equal(10, QueueStoreHandler.Coins);
			Assert.Equal("10", play.Player.coinLabel.text);
			play.Click("PowerUp");
			Assert.False(PowerUpController.instance.coinButton.isEnabled);
			play.Click("PowerUp");
			play.StartRun();
			play.Step();
			play.Click("dogWhistleButton");
			// The whistle holds the progress bar: it is unchanged after 4.5 seconds and rising by
			// 5.5.
			float gauge = play.Player.progressBar.value;
			play.Wait(4.5f);
			Assert.Equal(gauge, play.Player.progressBar.value);
			play.Wait(1f);
			Assert.True(play.Player.progressBar.value > gauge);
		}
	}

	[Fact]
	public void ABoneChangesTheDogsPaceForATime()
	{
		using (var play = Play.Started())
		{
			play.Step();
			float pace = play.Player.increamentValue;
			var bone = Next<BoneObstacle>(play, StageGenerator.instance.SetBoneObstacle);
			StepTo(play, bone.boneModel.transform.position.x);
			Assert.Equal(pace, play.Player.normalSpeed);
			var kind = bone.boneModel.GetComponent<BoneMovementController>();
			bool increase = kind.GetComponent<MeshFilter>().mesh == kind.meshs[0];
			// Mesh 0 is the bone that multiplies the pace by 1.3, and any other multiplies it by
			// 0.7; the ratio is compared to four decimal places, over a five-second timer.
			Assert.Equal(increase ? 1.3f : 0.7f, play.Player.increamentValue / pace, 4);
			Assert.Equal(increase, play.Player.isBoneBark);
			Assert.Equal(5f, play.Player.boneTimerValue);
			play.Wait(5f);
			Assert.Equal(pace, play.Player.increamentValue);
		}
	}

	[Fact]
	public void ARunPassesTheFightingPairThenTheDogObstacleBitesAndChases()
	{
		using (var play = Play.Started())
		{
			float fighter = FightingObstacle.instance.transform.position.x;
			// Twenty steps carry the player past the fighting pair without a bump; six more set
			// the dog moving.
			for (int i = 0; i < 20; i++) play.Step();
			Assert.False(play.Player.isBump);
			Assert.True(play.Player.transform.position.z > FightingObstacle.instance.transform.position.z);
			Assert.NotEqual(fighter, FightingObstacle.instance.transform.position.x);
			Assert.Equal("Warning-Red", play.Player.warningRed.spriteName);
			for (int i = 0; i < 6; i++) play.Step();
			Assert.True(DogObstacle.instance.isMove);
		}
	}

	[Fact]
	public void ACarTurningAtTheIntersectionRunsOverThePlayerHeldOnTheCrossing()
	{
		using (var play = Play.Started())
		{
			for (int i = 0; i < 80 && !play.Player.isBump; i++)
			{
				float crossing = CarObstacle.instance.transform.position.z - play.Player.transform.position.z;
				// When the car is 1 to 4 units ahead, the player waits on the crossing instead of
				// stepping, until a bump or 80 turns.
				if (crossing > 1f && crossing < 4f) play.Wait(0.1f); else play.Step();
			}
			Assert.Equal(eDeadCause.DEAD_CAR, play.Player.deadCause);
			Assert.Contains("event PlayerStatistics/DeadBy/Car/1", play.Hits);
		}
	}
}
