using UnityEngine;
using Xunit;

// Jobs 1 to 4: kickups, kicks, drops and walls, checkpoints.
public class BallTests
{
	[Fact]
	public void KickupCountsOnlyInRange()
	{
		using (Level level = new Level())
		{
			level.Run(0.1f);
			level.Tap(-100f);
			Assert.Equal("1", level.session.kickupLabel.text);
			Assert.True(level.ball.rigidbody.velocity.y > 0f);

			level.ball.transform.position = new Vector3(0f, 1f, 8f);
			level.Tap(-100f);
			Assert.Equal("1", level.session.kickupLabel.text);
			Assert.True(level.Printed("[log] Missed"));
		}
	}

	[Fact]
	public void KickupIsRefusedWhileIgnoringInputOrTooHighUnlessReturning()
	{
		using (Level level = new Level())
		{
			level.ball.perfectReceiveIcon = new GameObject("Perfect");
			Tutorial_Kicks kicks = Level.Add<Tutorial_Kicks>("KicksTutorial");
			kicks.startsActive = true;
			kicks.progressText = Level.Add<TextMesh>("Progress");
			level.Run(0.1f);

			level.ball.SetIgnoreInput(true);
			level.Tap(-100f);
			Assert.Null(level.session.kickupLabel.text);
			level.ball.SetIgnoreInput(false);
			level.Tap(-100f);
			Assert.Equal("1", level.session.kickupLabel.text);

			level.ball.maxHeightForInput = 0.5f;
			level.Tap(-100f);
			Assert.Equal("1", level.session.kickupLabel.text);
			Assert.Null(GameObject.Find("Perfect(Clone)"));

			// back off the wall, the ball is returning: received, close to the line
			level.BallHits("Wall");
			level.Tap(-100f);
			Assert.Equal("2", level.session.kickupLabel.text);
			Assert.Equal("1/5", kicks.progressText.text);
			Assert.NotNull(GameObject.Find("Perfect(Clone)"));
		}
	}

	static BoxCollider Box(string name, Vector3 position, Vector3 scale)
	{
		BoxCollider box = Level.Add<BoxCollider>(name);
		box.transform.position = position;
		box.transform.localScale = scale;
		return box;
	}

	[Fact]
	public void KickFliesTowardTheTappedPointOnTheWall()
	{
		using (Level level = new Level())
		{
			Box("Wall", new Vector3(0f, 5f, 20f), new Vector3(40f, 40f, 1f));
			// a trigger on the IgnoreInputRaycast layer in front of the wall is looked through
			Box("Trigger", new Vector3(0f, 5f, 10f), new Vector3(40f, 40f, 1f)).gameObject.layer = LayerMask.NameToLayer("IgnoreInputRaycast");
			level.ball.rigidbody.isKinematic = false;
			level.Run(0.1f);
			level.Tap(100f);

			Ray ray = Camera.main.ViewportPointToRay(new Vector3(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height, 0f));
			Vector3 onWall = ray.origin + ray.direction * ((19.5f - ray.origin.z) / ray.direction.z);
			Vector3 expected = (onWall - level.ball.transform.position).normalized * 40f;
			Vector3 velocity = level.ball.rigidbody.velocity;
			Assert.Equal(expected.x, velocity.x, 3);
			Assert.Equal(expected.y, velocity.y, 3);
			Assert.Equal(expected.z, velocity.z, 3);
		}
	}

	[Fact]
	public void KickWaitsHalfASecondIsOffInTutorialAndFallsBackWithoutAHit()
	{
		using (Level level = new Level())
		{
			BoxCollider wall = Box("Wall", new Vector3(0f, 5f, 20f), new Vector3(40f, 40f, 1f));
			level.ball.rigidbody.isKinematic = false;
			level.Run(0.1f);
			System.Func<float> kick = () =>
			{
				level.ball.transform.position = new Vector3(0f, 1f, 0f);
				level.ball.rigidbody.velocity = Vector3.zero;
				level.Tap(100f);
				return level.ball.rigidbody.velocity.magnitude;
			};
			Assert.Equal(40f, kick(), 3);
			Assert.True(kick() < 1f);
			level.Run(0.5f);
			Assert.Equal(40f, kick(), 3);

			level.Run(0.5f);
			level.ball.disableKickForTutorial = true;
			Assert.True(kick() < 1f);
			level.ball.disableKickForTutorial = false;

			Object.Destroy(wall.gameObject);
			Assert.True(kick() > 1f);
			Assert.True(level.Printed("No raycast hit for kick, will fall back to old input"));
			Assert.True(level.ball.rigidbody.velocity.z > 0f);
		}
	}

	[Fact]
	public void DropWallAndLeavingTheView()
	{
		using (Level level = new Level())
		{
			level.ball.penaltyConcededIcon = new GameObject("PenaltyIcon");
			level.ball.hurtEffectPrefab = new GameObject("Hurt");
			level.ball.ballGauge = Level.Add<SpriteRenderer>("Gauge").gameObject.AddComponent<BallGauge>();
			Tutorial_Kicks kicks = Level.Add<Tutorial_Kicks>("KicksTutorial");
			kicks.startsActive = true;
			kicks.progressText = Level.Add<TextMesh>("Progress");
			level.session.infiniteTime = true;
			level.Run(0.1f);

			// dropped after a kickup: penalty, a second off, kickups back to the banked count
			level.Tap(-100f);
			level.BallHits("Floor");
			Assert.Equal("0", level.session.kickupLabel.text);
			Assert.Equal(89f, level.session.timeLeft);
			Assert.Equal(1, level.Count("[sound] concede"));
			Assert.NotNull(GameObject.Find("PenaltyIcon(Clone)"));
			level.BallHits("Floor");
			Assert.Equal(1, level.Count("[sound] concede"));

			// a wall hit or a ReturnBall trigger sends it back, returning
			level.ball.rigidbody.velocity = new Vector3(2f, 4f, 10f);
			level.Enter(Level.Add<ReturnBall>("ReturnBall"));
			Assert.Equal(new Vector3(1f, 2f, -5f), level.ball.rigidbody.velocity);
			level.Run(0.05f);
			Assert.True(level.ball.ballGauge.renderer.enabled);
			level.Tap(-100f);
			Assert.False(level.ball.ballGauge.renderer.enabled);
			level.BallHits("Wall");
			level.Run(0.05f);
			Assert.True(level.ball.ballGauge.renderer.enabled);
			Assert.True(level.Printed("[log] Wall hit"));

			// out of the view: penalty, off-screen event, back to the checkpoint
			kicks.HandleEvent(TutorialEvents.TE_KICK_RECEIVED);
			level.session.SetCheckpointPosition(new Vector3(0f, 3f, 0f));
			level.ball.transform.position = new Vector3(100f, 1f, 0f);
			level.Run(0.05f);
			Assert.Equal(2, level.Count("[sound] concede"));
			Assert.Equal("0/5", kicks.progressText.text);
			Assert.False(level.ball.renderer.enabled);
			level.Run(1.1f);
			Assert.Equal(new Vector3(0f, 3f, 0f), level.ball.transform.position);
		}
	}

	[Fact]
	public void NoDropPenaltyInCarnivalModeOrWhenOffNorOffScreenPenaltyInMenuOrWhenNotNeeded()
	{
		using (Level level = new Level())
		{
			level.session.infiniteTime = true;
			level.Run(0.1f);
			level.session.SetCheckpointPosition(new Vector3(0f, 3f, 0f));

			level.ball.TriggerCarnivalMode(14f);
			level.Tap(-100f);
			level.BallHits("Floor");
			level.ball.SetPenaltyOnFloorContact(false);
			level.Tap(-100f);
			level.BallHits("Floor");
			Assert.Equal(90f, level.session.timeLeft);

			level.ball.transform.position = new Vector3(100f, 1f, 0f);
			level.ball.SetNeedsToBeInView(false);
			level.Run(0.05f);
			level.ball.SetNeedsToBeInView(true);
			Level.Add<GameSession>("GameSession");
			level.Run(0.05f);
			Assert.Equal(0, level.Count("[sound] concede"));
			Assert.True(level.ball.renderer.enabled);
		}
	}

	[Fact]
	public void CheckpointIsStoredOnceAndTheBallComesBackToIt()
	{
		using (Level level = new Level())
		{
			level.ball.hurtEffectPrefab = new GameObject("Hurt");
			SetCheckpoint own = Level.Add<SetCheckpoint>("Checkpoint");
			own.transform.position = new Vector3(0f, 3f, 0f);
			SetCheckpoint given = Level.Add<SetCheckpoint>("GivenCheckpoint");
			given.checkpointPosition = new GameObject("There").transform;
			given.checkpointPosition.position = new Vector3(1f, 4f, 0f);
			level.Run(0.1f);

			level.Enter(given);
			level.Enter(own);
			given.checkpointPosition.position = new Vector3(9f, 9f, 0f);
			level.Enter(given);
			level.session.RestartFromCheckpoint(level.ball);
			Assert.False(level.ball.renderer.enabled);
			Assert.NotNull(GameObject.Find("Hurt(Clone)"));

			level.Run(1.05f);
			Assert.True(level.ball.renderer.enabled);
			Assert.Equal(new Vector3(0f, 3f, 0f), level.ball.transform.position);
			Assert.True(level.ball.rigidbody.isKinematic);
			while (level.ball.rigidbody.isKinematic)
			{
				level.Run(1f / 60f);
			}
			Assert.Equal(new Vector3(0f, -1f, 0f), level.ball.rigidbody.velocity);
		}
	}

	[Fact]
	public void RestartWithoutCheckpointOrBallReloadsTheLevel()
	{
		using (Level level = new Level())
		{
			level.session.RestartFromCheckpoint(null);
			level.session.RestartFromCheckpoint(level.ball);
			Assert.Equal(2, level.Count("[level] load"));
			level.Run(0.02f);
			Assert.True(level.ball == null);
		}
	}
}
