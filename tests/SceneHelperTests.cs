/*
 * Runs several small scene components in one level and checks each one's single effect: floor
 * height from geometry on its layer, gravity from level settings, following an object with an
 * offset, scripted velocity with and without a rigidbody, facing along 2D velocity, corner
 * alignment and timed self-destruction. After Application.LoadLevel, only the object marked to
 * stay loaded survives, and gravity is back at -9.81.
 */
using UnityEngine;
using Xunit;

// Job 19: scene helpers.
public class SceneHelperTests
{
	[Fact]
	public void SceneHelpersDoTheirOneThing()
	{
		using (Level level = new Level())
		{
			BoxCollider floor = Level.Add<BoxCollider>("Floor");
			// Only colliders on this layer count as floor, so the roof at y 8 is ignored.
			floor.gameObject.layer = LayerMask.NameToLayer("FloorHeightGeometry");
			floor.transform.position = new Vector3(0f, 1.5f, 0f);
			floor.transform.localScale = new Vector3(10f, 1f, 10f);
			Level.Add<BoxCollider>("Roof").transform.position = new Vector3(0f, 8f, 0f);
			Level.Add<TrackFloorHeight>("FloorTracker");
			Level.Add<LevelSettings>("Settings").gravityIntensity = 12f;
			MatchObjectPosition shadow = Level.Add<MatchObjectPosition>("Shadow");
			shadow.objectToMatch = level.ball.gameObject;
			shadow.worldOffset = new Vector3(0f, 1f, 0f);
			CodedDirectionalMovement cart = Level.Add<Rigidbody>("Cart").gameObject.AddComponent<CodedDirectionalMovement>();
			cart.targetVelocity = new Vector3(1f, 0f, 0f);
			CodedDirectionalMovement cloud = Level.Add<CodedDirectionalMovement>("Cloud");
			cloud.targetVelocity = new Vector3(1f, 0f, 0f);
			CodedDirectionalMovement bird = Level.Add<CodedDirectionalMovement>("Bird");
			bird.targetVelocity = new Vector3(1f, 0f, 0f);
			bird.instantVelocity = false;
			OrientToVelocity dart = Level.Add<OrientToVelocity>("Dart");
			dart.rigidbody2D.velocity = new Vector2(0f, 3f);
			ManualAlign corner = Level.Add<ManualAlign>("Corner");
			corner.alignLeft = true;
			Level.Add<ShortLivedObject>("Puff").secondsToLive = 0.5f;
			GameObject kept = Level.Add<AlwaysKeepLoaded>("Music").gameObject;
			level.Run(0.3f);

			// The floor is centred at y 1.5 and is 1 high, so its top is at 2.
			Assert.Equal(2f, level.session.GetFloorHeight());
			Assert.Equal(new Vector3(0f, -12f, 0f), Physics.gravity);
			Assert.Equal(level.ball.transform.position + new Vector3(0f, 1f, 0f), shadow.transform.position);
			// With a rigidbody the velocity is set on it directly.
			Assert.Equal(new Vector3(1f, 0f, 0f), cart.rigidbody.velocity);
			// Without a rigidbody the transform moves at 1 unit/s, and 0.3 s gives x 0.3.
			Assert.Equal(0.3f, cloud.transform.position.x, 3);
			// With instantVelocity off the bird eases in, so it is still short of 0.2 after 0.3 s.
			Assert.True(bird.transform.position.x > 0f && bird.transform.position.x < 0.2f);
			// A velocity of (0, 3) turns the object's forward to point straight up.
			Assert.Equal(new Vector3(0f, 1f, 0f), dart.transform.rotation * Vector3.forward);
			Assert.Equal(-0.34f * 640f / 960f, corner.transform.localPosition.x, 4);
			// The puff lives 0.5 s: it is still there at 0.3 s and gone by 0.6 s.
			Assert.NotNull(GameObject.Find("Puff"));
			level.Run(0.3f);
			Assert.Null(GameObject.Find("Puff"));

			Application.LoadLevel("carnival");
			level.Run(0.02f);
			// The bool test on kept checks the object was not destroyed by the load.
			Assert.True(kept.activeSelf && kept);
			Assert.True(cart == null);
			Assert.Equal(new Vector3(0f, -9.81f, 0f), Physics.gravity);
		}
	}
}
