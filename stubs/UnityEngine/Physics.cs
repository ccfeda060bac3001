// Stand-in for the Unity engine: colliders are spheres; triggers, raycasts, the character controller and rigidbody.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual float Radius => 0f;

		internal virtual Vector3 Center => transform.position;

		internal bool Touchable => enabled && !Gone && gameObject.activeInHierarchy;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override float Radius => radius;
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;

		internal override float Radius => radius;

		internal override Vector3 Center => transform.position + transform.rotation * center;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity;
	}

	public class CharacterController : Component
	{
		// Moves by motion, then pushes the position out of any solid collider it would sink into.
		public void Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			foreach (Collider c in Physics.Colliders())
			{
				Vector3 d = p - c.Center;
				if (!c.isTrigger && c.transform.root != transform.root && d.magnitude < c.Radius)
				{
					p = c.Center + d.normalized * c.Radius;
				}
			}
			transform.position = p;
		}
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> pairs = new HashSet<(Collider, Collider)>();

		internal static List<Collider> Colliders() => new List<Collider>(Object.FindObjectsOfType<Collider>()).FindAll(c => c.enabled);

		/// <summary>The nearest collider along the ray within maxDistance and the mask; one the ray starts inside is left out.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			float best = maxDistance;
			foreach (Collider c in Colliders())
			{
				Vector3 o = ray.origin - c.Center;
				float r = c.Radius;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || o.magnitude < r)
				{
					continue;
				}
				float b = Vector3.Dot(o, ray.direction);
				float disc = b * b - (o.sqrMagnitude - r * r);
				float t = -b - (disc >= 0f ? System.MathF.Sqrt(disc) : 0f);
				if (disc >= 0f && t >= 0f && t <= best)
				{
					best = t;
					hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * t, distance = t };
				}
			}
			return hitInfo.collider is not null;
		}

		/// <summary>One physics step: OnTriggerEnter, OnTriggerStay and OnTriggerExit to both objects of each pair.</summary>
		internal static void Step()
		{
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i];
					Collider b = all[j];
					if ((a.isTrigger || b.isTrigger) && a.transform.root != b.transform.root
						&& Vector3.Distance(a.Center, b.Center) < a.Radius + b.Radius)
					{
						now.Add((a, b));
					}
				}
			}
			foreach ((Collider a, Collider b) in now)
			{
				string message = pairs.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
				Tell(a, b, message);
				Tell(b, a, message);
			}
			foreach ((Collider a, Collider b) in pairs)
			{
				// A collider that was disabled, deactivated or destroyed leaves without a message.
				if (!now.Contains((a, b)) && a.Touchable && b.Touchable)
				{
					Tell(a, b, "OnTriggerExit");
					Tell(b, a, "OnTriggerExit");
				}
			}
			pairs = now;
		}

		static void Tell(Collider to, Collider other, string message)
		{
			if (to.Touchable && !other.Gone)
			{
				foreach (Component c in to.gameObject.components.ToArray())
				{
					if (c is MonoBehaviour && c.awoken && !c.Gone)
					{
						EngineLoop.Send(c, message, other);
					}
				}
			}
		}
	}
}
