using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's statics are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds what a level's scene holds, wired as the scene wires it, in a clean world with
// a PlayerPrefs file of its own, and plays the engine's part: frames, taps, hits.
sealed class Level : IDisposable
{
	public readonly LevelSession session;
	public readonly Camera camera;
	public readonly Ball ball;
	public readonly Transform returnLine;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string prefsFile = Path.Combine(Path.GetTempPath(), "kickups-" + Guid.NewGuid() + ".txt");

	public Level()
	{
		Restart();
		Environment.SetEnvironmentVariable("KICKUPS_PLAYERPREFS", prefsFile);
		Console.SetOut(output);

		session = Add<LevelSession>("LevelSession");
		session.gameObject.AddComponent<AudioSource>();
		session.concedeSFX = Clip("concede");
		session.kickupLabel = Add<TextMesh>("KickupLabel");
		session.timeLabel = Add<TextMesh>("TimeLabel");
		session.goalLabel = Add<TextMesh>("GoalLabel");
		camera = Add<Camera>("Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 2f, -10f);
		returnLine = new GameObject("ReturnLine").transform;

		GameObject ballObject = new GameObject("Ball");
		ballObject.layer = LayerMask.NameToLayer("Ball");
		ballObject.transform.position = new Vector3(0f, 1f, 0f);
		// held in place unless a test lets it move
		Rigidbody body = ballObject.AddComponent<Rigidbody>();
		body.mass = 5f;
		body.isKinematic = true;
		ballObject.AddComponent<BoxCollider>();
		ballObject.AddComponent<MeshRenderer>();
		ball = ballObject.AddComponent<Ball>();
		ball.returnWindowTarget = returnLine;
	}

	// a fresh start of the game: no objects, singletons that may make themselves again
	public static void Restart()
	{
		Host.Reset();
		foreach (Type t in new[] { typeof(SaveGameSystem), typeof(TutorialManager) })
		{
			t.GetField("s_NeedsCreation", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		}
	}

	public static T Add<T>(string name, bool active = true) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(active);
		return go.AddComponent<T>();
	}

	public static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	public void Run(float seconds)
	{
		for (float t = 0f; t < seconds - 0.001f; t += 1f / 60f)
		{
			Host.Frame(1f / 60f);
		}
	}

	// a tap 100 pixels above or below the ball as the main camera sees it, and the frame that takes it
	public void Tap(float pixelsAboveBall)
	{
		Vector3 seen = Camera.main.WorldToViewportPoint(ball.transform.position);
		Host.Tap(seen.x * Screen.width, seen.y * Screen.height + pixelsAboveBall);
		Host.Frame(1f / 60f);
	}

	// the ball enters a trigger, or hits (or is hit by) an object
	public void Enter(Component trigger)
	{
		trigger.gameObject.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
	}

	public void Hit(Component target)
	{
		target.gameObject.SendMessage("OnCollisionEnter", new Collision(ball.gameObject));
	}

	// the ball hits an object of that tag: the floor, a wall
	public void BallHits(string tag)
	{
		ball.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject(tag) { tag = tag }));
	}

	public bool Printed(string text)
	{
		return output.ToString().Contains(text);
	}

	public int Count(string text)
	{
		return output.ToString().Split(text).Length - 1;
	}

	public void Dispose()
	{
		Host.Reset();
		Console.SetOut(console);
		File.Delete(prefsFile);
	}
}
