// Stand-in for Unity's engine: the camera's view, raycasts, rigidbodies and colliders.
// A collider is an axis-aligned box; collisions and triggers are delivered by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		// the nearest active collider on a layer of the mask; a box that holds the origin is not hit
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = ~0)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float nearest = maxDistance;
			bool found = false;
			foreach (GameObject go in Host.objects)
			{
				// the default mask of ~0 takes in every layer, while Unity's default leaves out
				// its Ignore Raycast layer
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Collider c in go.GetComponents<Collider>())
				{
					if (!c.enabled) continue;
					Vector3 size = c is BoxCollider ? ((BoxCollider)c).size : new Vector3(1f, 1f, 1f);
					Vector3 scale = go.transform.localScale;
					Vector3 half = new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), Math.Abs(size.z * scale.z)) * 0.5f;
					float t = Enter(origin - go.transform.position, d, half);
					if (t > 0f && t <= nearest)
					{
						nearest = t;
						hitInfo.point = origin + d * t;
						found = true;
					}
				}
			}
			return found;
		}

		// where a ray from o (relative to the box's centre) enters the box; -1 if it misses or starts inside
		static float Enter(Vector3 o, Vector3 d, Vector3 half)
		{
			float[] start = { o.x, o.y, o.z };
			float[] dir = { d.x, d.y, d.z };
			float[] ext = { half.x, half.y, half.z };
			float tEnter = float.NegativeInfinity;
			float tExit = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dir[i]) < 1e-8f)
				{
					if (Math.Abs(start[i]) > ext[i]) return -1f;
					continue;
				}
				float t1 = (-ext[i] - start[i]) / dir[i];
				float t2 = (ext[i] - start[i]) / dir[i];
				tEnter = Math.Max(tEnter, Math.Min(t1, t2));
				tExit = Math.Min(tExit, Math.Max(t1, t2));
			}
			return tEnter <= tExit && tEnter > 0f ? tEnter : -1f;
		}
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };

		// a name met for the first time takes the next free user layer, from 8
		public static int NameToLayer(string layerName)
		{
			int layer;
			// a name not yet known gets a new layer here, so the first one gives 7 + 1 = 8, where
			// Unity returns -1 for a layer name not set up
			if (!layers.TryGetValue(layerName, out layer))
			{
				layer = 7 + layers.Count;
				layers[layerName] = layer;
			}
			return layer;
		}
	}

	// a perspective view with a 60 degree vertical field and the screen's aspect, looking along +z
	public sealed class Camera : Behaviour
	{
		static readonly float halfHeightPerMetre = (float)Math.Tan(Math.PI / 6.0);

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.objects)
				{
					Camera c = go.GetComponent<Camera>();
					if (go.tag == "MainCamera" && go.activeInHierarchy && c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			float halfHeight = d.z * halfHeightPerMetre;
			return new Vector3(0.5f + d.x / (2f * halfHeight * Aspect), 0.5f + d.y / (2f * halfHeight), d.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float halfHeight = position.z * halfHeightPerMetre;
			return transform.position + new Vector3((position.x - 0.5f) * 2f * halfHeight * Aspect, (position.y - 0.5f) * 2f * halfHeight, position.z);
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			return new Ray(transform.position, ViewportToWorldPoint(new Vector3(position.x, position.y, 1f)) - transform.position);
		}
	}

	public sealed class Rigidbody : Component
	{
		const float physicsStep = 0.02f;

		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public float mass { get; set; } = 1f;

		/// <summary>
		/// the mode is not read and velocity changes at once by one 0.02 s step; in Unity the force
		/// waits for the next physics step and scales by Time.fixedDeltaTime
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += force / mass * physicsStep; }
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { angularVelocity += torque / mass * physicsStep; }
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(new Vector3(x, y, z), mode); }
		public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(transform.rotation * new Vector3(x, y, z), mode); }
	}

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public bool isKinematic { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);
	}

	public class Collider2D : Behaviour
	{
	}

	// built by the host around the object that was hit
	public class Collision
	{
		public Collision(GameObject other) { gameObject = other; }

		public GameObject gameObject { get; private set; }
	}
}
