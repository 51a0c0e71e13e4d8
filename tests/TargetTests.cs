/*
 * Checks scoring targets, penalties, hazards and carnival mode against the session's goal label
 * and clock and the ball's state. The first test enters every target twice to show that a second
 * hit adds no goal or time. The others cover conceded penalties, the penalty window's hold and
 * throw, Hurt in and out of carnival mode, and carnival mode's release of targets and pause of the
 * clock. Triggers are fired with level.Enter and collisions with level.Hit.
 */
using UnityEngine;
using Xunit;

// Jobs 6 to 8: scoring targets, penalties and hazards, carnival mode.
public class TargetTests
{
	[Fact]
	public void EachTargetScoresOnce()
	{
		using (Level level = new Level())
		{
			level.ball.goalScoredIcon = new GameObject("GoalIcon");
			level.ball.mascotKOIcon = new GameObject("KOIcon");
			level.session.infiniteTime = true;
			GoalOnHit byTrigger = Level.Add<GoalOnHit>("GoalByTrigger");
			GoalOnHit byCollision = Level.Add<GoalOnHit>("GoalByCollision");
			GoalOnHit byHand = Level.Add<GoalOnHit>("GoalByHand");
			HitAnimTrigger chained = Level.Add<HitAnimTrigger>("Chained");
			chained.gameObject.AddComponent<GoalOnHit>();
			HitAnimTrigger animated = Level.Add<HitAnimTrigger>("Animated");
			// The two triggers point at each other, yet a hit must settle with both hit flags set.
			animated.externalTriggers = new[] { chained };
			chained.externalTriggers = new[] { animated };
			HitBalloon balloon = Level.Add<HitBalloon>("Balloon");
			balloon.secondsUntilDestroyAfterHit = 1f;
			balloon.addForce = new Vector3(0f, 5f, 0f);
			HitWreath wreath = Level.Add<HitWreath>("Wreath");
			wreath.target = new GameObject("Sparkle");
			wreath.target2 = new GameObject("Confetti");
			wreath.target.SetActive(false);
			wreath.target2.SetActive(false);
			TriggerAnimation animation = Level.Add<TriggerAnimation>("Door");
			HitMascotHead head = Level.Add<HitMascotHead>("MascotHead");
			head.mascotHierarchy = Level.Add<TriggerRagdoll>("Mascot");
			level.Run(0.1f);
			// This tap makes a kickup that is only banked when the ball reaches the floor later in
			// the test.
			level.Tap(-100f);

			Component[] triggers = { Level.Add<Flag>("Flag"), byTrigger, animated, balloon, wreath, animation, Level.Add<SnowFlake>("SnowFlake") };
			level.Run(0.05f);
			// The second pass adds nothing, which is how the test shows each target scores once.
			for (int i = 0; i < 2; i++)
			{
				foreach (Component target in triggers)
				{
					level.Enter(target);
				}
				level.Hit(byCollision);
				level.Hit(head);
				byHand.ManuallyTrigger();
			}

			Assert.Equal("x9", level.session.goalLabel.text);
			// Nine goals add 3 s each: 90 + 27 + 5 = 122.
			Assert.Equal(90f + 9 * 3f + 5f, level.session.timeLeft);
			Assert.NotNull(GameObject.Find("GoalIcon(Clone)"));
			Assert.NotNull(GameObject.Find("KOIcon(Clone)"));
			Assert.True(animated.GetComponent<Animator>().GetBool("hit"));
			Assert.True(chained.GetComponent<Animator>().GetBool("hit"));
			// The balloon hit sets its cloth acceleration to addForce.
			Assert.Equal(new Vector3(0f, 5f, 0f), balloon.GetComponent<Cloth>().externalAcceleration);
			Assert.True(wreath.target.activeSelf && wreath.target2.activeSelf);
			Assert.True(animation.GetComponent<Animation>().isPlaying);
			Assert.False(head.mascotHierarchy.GetComponent<Animator>().enabled);

			// the kickup made before the goals is banked
			level.BallHits("Floor");
			Assert.Equal("1", level.session.kickupLabel.text);
			level.Run(1.1f);
			// The balloon is destroyed 1 s after its hit, so it is gone by 1.1 s.
			Assert.True(balloon == null);
		}
	}

	[Fact]
	public void PenaltyFlagHurtAndPenaltyWindow()
	{
		using (Level level = new Level())
		{
			level.ball.penaltyConcededIcon = new GameObject("PenaltyIcon");
			level.ball.SetNeedsToBeInView(false);
			Flag flag = Level.Add<Flag>("PenaltyFlag");
			flag.penaltyForHitting = true;
			PenaltyWindow window = Level.Add<PenaltyWindow>("Window");
			window.throwOutVelocity = new Vector3(0f, 2f, -3f);
			window.penalisePlayerForHit = true;
			level.Run(0.1f);
			// The checkpoint is where the ball returns after a hurt.
			level.session.SetCheckpointPosition(new Vector3(0f, 3f, 0f));

			level.Enter(flag);
			Assert.Equal(1, level.Count("[sound] concede"));
			Assert.Equal("x0", level.session.goalLabel.text);
			Assert.NotNull(GameObject.Find("PenaltyIcon(Clone)"));

			level.Hit(Level.Add<Hurt>("Spikes"));
			Assert.Equal(2, level.Count("[sound] concede"));
			level.Run(1.5f);
			// Half a second before this the ball was not yet back; by 1.5 s after the hurt it sits
			// at the checkpoint.
			Assert.Equal(new Vector3(0f, 3f, 0f), level.ball.transform.position);
			level.Run(1.6f);

			// held hidden for 5 s, then thrown out; not hittable for 1.5 s after
			level.Enter(window);
			Assert.Equal(3, level.Count("[sound] concede"));
			Assert.False(level.ball.renderer.enabled);
			// The ball is still held at 4.9 s and released by 5.1 s, with the z of
			// throwOutVelocity; y is not checked.
			level.Run(4.9f);
			Assert.True(level.ball.rigidbody.isKinematic);
			level.Run(0.2f);
			Assert.True(level.ball.renderer.enabled);
			Assert.False(level.ball.rigidbody.isKinematic);
			Assert.Equal(-3f, level.ball.rigidbody.velocity.z, 3);
			// About 1.4 s after release an entry is ignored, and about 1.7 s after release it
			// catches the ball again.
			level.Run(1.3f);
			level.Enter(window);
			Assert.True(level.ball.renderer.enabled);
			level.Run(0.3f);
			level.Enter(window);
			Assert.False(level.ball.renderer.enabled);
		}
	}

	[Fact]
	public void HurtIsHarmlessInCarnivalModeUnlessToldAndOnceTheLevelIsComplete()
	{
		using (Level level = new Level())
		{
			Hurt hurt = Level.Add<Hurt>("Spikes");
			level.Run(0.1f);
			level.session.SetCheckpointPosition(new Vector3(0f, 3f, 0f));
			// Carnival mode lasts 14 s here, long enough to cover all three hits.
			level.ball.TriggerCarnivalMode(14f);
			level.Hit(hurt);
			Assert.Equal(0, level.Count("[sound] concede"));
			hurt.hurtInCarnivalMode = true;
			level.Hit(hurt);
			Assert.Equal(1, level.Count("[sound] concede"));
			// Once the level is complete, Hurt concedes nothing, even with hurtInCarnivalMode set.
			level.session.MarkLevelComplete();
			level.Hit(hurt);
			Assert.Equal(1, level.Count("[sound] concede"));
		}
	}

	[Fact]
	public void CarnivalModeFreesTheTargetsAndPausesTheClock()
	{
		using (Level level = new Level())
		{
			level.ball.gameObject.AddComponent<TrailRenderer>().enabled = false;
			TriggerCarnivalMode carnival = Level.Add<TriggerCarnivalMode>("Carnival");
			Collider2D child = Level.Add<Collider2D>("Balloons");
			child.gameObject.AddComponent<Rigidbody2D>();
			child.transform.parent = carnival.transform;
			Rigidbody2D bone = Level.Add<Rigidbody2D>("Bone");
			bone.isKinematic = true;
			// The false argument leaves the element inactive; it appears between 0.15 and 0.25 s
			// after the carnival starts.
			HitCarnivalElement element = Level.Add<HitCarnivalElement>("Clown", false);
			element.target = bone;
			element.carnivalVelocity = new Vector3(1f, 10f, 0f);
			carnival.carnivalTargets = new[] { element };
			carnival.target = new GameObject("Lights");
			carnival.target.SetActive(false);
			CarnivalEye eye = Level.Add<CarnivalEye>("Eye");
			level.Run(0.1f);

			level.Enter(carnival);
			level.Run(0.15f);
			Assert.False(element.gameObject.activeSelf);
			level.Run(0.1f);
			Assert.True(element.gameObject.activeSelf && carnival.target.activeSelf);
			Assert.False(bone.isKinematic);
			// The bone is released with the x and y of carnivalVelocity.
			Assert.Equal(new Vector2(1f, 10f), bone.velocity);
			Assert.True(level.ball.IsInCarnivalMode());
			Assert.True(level.ball.GetComponent<TrailRenderer>().enabled);

			float paused = level.session.timeLeft;
			level.Run(1f);
			// The clock does not move during carnival mode.
			Assert.Equal(paused, level.session.timeLeft);
			level.Enter(element);
			Assert.Equal("x1", level.session.goalLabel.text);
			// A goal still adds 3 s while the clock is paused, and it makes the bone kinematic
			// again.
			Assert.Equal(paused + 3f, level.session.timeLeft);
			Assert.True(bone.isKinematic);
			Assert.True(element.GetComponent<Animator>().GetBool("hit"));

			eye.openEyes = true;
			// Two entries give one logged look.
			level.Enter(eye);
			level.Enter(eye);
			level.Run(0.05f);
			Assert.True(eye.GetComponent<Animator>().GetBool("Open"));
			Assert.Equal(1, level.Count("Eye: Look"));

			level.Run(13f);
			Assert.False(level.ball.IsInCarnivalMode());
			Assert.False(level.ball.GetComponent<TrailRenderer>().enabled);
			// After carnival mode ends the clock runs again, and the trail and the child collider
			// are switched off.
			Assert.True(level.session.timeLeft < paused + 3f);
			Assert.False(child.enabled);
		}
	}

	[Fact]
	public void ClockStaysStoppedAfterCarnivalModeWhenTheLevelIsComplete()
	{
		using (Level level = new Level())
		{
			level.Run(0.1f);
			level.ball.TriggerCarnivalMode(1f);
			// With counting stopped and the level complete, the end of carnival mode must not
			// restart the clock.
			level.session.SetCountingDown(false);
			level.session.MarkLevelComplete();
			float stopped = level.session.timeLeft;
			level.Run(2f);
			Assert.False(level.ball.IsInCarnivalMode());
			Assert.Equal(stopped, level.session.timeLeft);
		}
	}
}
