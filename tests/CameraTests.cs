using UnityEngine;
using Xunit;

// Job 11: the cameras.
public class CameraTests
{
	[Fact]
	public void CamerasFollowTheirTargetAndTheTutorialCameraHandsOverTheBall()
	{
		using (Level level = new Level())
		{
			Transform target = new GameObject("Target").transform;
			target.position = new Vector3(3f, 5f, 0f);
			CamCtrl follow = level.camera.gameObject.AddComponent<CamCtrl>();
			follow.target = target;
			UI_CamCtrl ui = Level.Add<UI_CamCtrl>("UICamera");
			ui.gameObject.AddComponent<Camera>();
			ui.transform.position = new Vector3(0f, 0f, -10f);
			ui.target = target;
			Tutorial_CamCtrl tutorial = Level.Add<Tutorial_CamCtrl>("TutorialCamera");
			tutorial.gameObject.AddComponent<Camera>();
			tutorial.target = level.ball.transform;
			tutorial.startPosition = new GameObject("Start").transform;
			tutorial.startPosition.position = new Vector3(0f, 10f, -20f);
			tutorial.playPosition = new GameObject("Play").transform;
			tutorial.playPosition.position = new Vector3(0f, 2f, -10f);
			AcknowledgeTutorial ok = Level.Add<AcknowledgeTutorial>("OkButton");
			ok.tutorialCamera = tutorial;
			level.ball.rigidbody.isKinematic = false;

			level.Run(1f / 60f);
			level.session.SetFloorHeight(2f);
			Assert.True(follow.transform.position.x > 0f && follow.transform.position.x < 3f);
			Assert.Equal(new Vector3(0f, 10f, -20f), tutorial.transform.position);
			Assert.True(level.ball.ShouldIgnoreInput() && level.ball.rigidbody.isKinematic);

			level.Run(2f);
			Assert.Equal(new Vector3(0f, 10f, -20f), tutorial.transform.position);
			ok.gameObject.SendMessage("OnMouseDown");
			Assert.False(ok.gameObject.activeSelf);
			while (level.ball.rigidbody.isKinematic)
			{
				level.Run(1f / 60f);
			}
			Assert.True((tutorial.transform.position - tutorial.playPosition.position).magnitude < 1f);
			Assert.False(level.ball.ShouldIgnoreInput());
			Assert.Equal(new Vector3(0f, -1f, 0f), level.ball.rigidbody.velocity);

			// about the floor height for the level's camera, about zero for the UI's
			Assert.Equal(3f, follow.transform.position.x, 2);
			Assert.Equal(2f + 2f + (5f - 2f) * 0.5f, follow.transform.position.y, 2);
			Assert.Equal(-10f, follow.transform.position.z, 2);
			Assert.Equal(3f, ui.transform.position.x, 2);
			Assert.Equal(2f + 5f * 0.5f, ui.transform.position.y, 2);
		}
	}
}
