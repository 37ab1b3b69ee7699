// Stand-in for the Unity engine's physics, which cannot be had here; not PhysX. Only what the race
// needs, run in the FixedUpdate step on a flat ground plane at y = 0: a Rigidbody moves along its
// forward axis from the motor torque of the WheelColliders below it (torque / wheel radius / mass),
// slows by drag and turns by the front wheels' steerAngle (a plain bicycle model); triggers send
// OnTriggerEnter, and wheels that touch the ground send OnCollisionStay.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		internal Vector3 force;
		public float mass = 1, drag;
		public Vector3 velocity, centerOfMass;

		/// <summary>
		/// Read-only here, while Unity's Rigidbody.rotation can also be set.
		/// </summary>
		public Quaternion rotation => transform.rotation;

		public void AddForce(Vector3 f) => force += f;

		public void MoveRotation(Quaternion rot) => transform.rotation = rot;
	}

	public class Collider : Component
	{
		public bool isTrigger;

		internal virtual bool Contains(Vector3 point) => false;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		internal override bool Contains(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (point - transform.position) - center;
			return Mathf.Abs(local.x) <= size.x / 2 && Mathf.Abs(local.y) <= size.y / 2 && Mathf.Abs(local.z) <= size.z / 2;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override bool Contains(Vector3 point) => Vector3.Distance(point, transform.position + transform.rotation * center) <= radius;
	}

	public struct WheelHit
	{
		public float forwardSlip, sidewaysSlip;
	}

	public class WheelCollider : Collider
	{
		internal bool grounded;
		internal float forwardSlip, sidewaysSlip;
		public float radius = 0.5f, motorTorque, steerAngle;

		public float rpm { get; internal set; }

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit { forwardSlip = forwardSlip, sidewaysSlip = sidewaysSlip };
			return grounded;
		}
	}

	public struct ContactPoint
	{
		public Collider thisCollider;
		public Vector3 point;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		private const float gravity = 9.81f, maxMove = 0.25f;
		private static readonly HashSet<(Rigidbody, Collider)> inside = new HashSet<(Rigidbody, Collider)>();
		private static readonly HashSet<Rigidbody> touching = new HashSet<Rigidbody>();

		internal static void Reset()
		{
			inside.Clear();
			touching.Clear();
		}

		private static Rigidbody BodyOf(Component c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.rigidbody != null) return t.rigidbody;
			return null;
		}

		internal static void Step(float dt)
		{
			List<Collider> triggers = Engine.All<Collider>().Where(c => c.isTrigger).ToList();
			foreach (Rigidbody body in Engine.All<Rigidbody>().ToList())
			{
				Transform t = body.transform;
				Collider own = (Collider)body.GetComponent(typeof(Collider));
				List<WheelCollider> wheels = Engine.All<WheelCollider>().Where(w => BodyOf(w) == body).ToList();
				float push = 0, steer = 0, front = float.MinValue, rear = float.MaxValue;
				int steering = 0;
				foreach (WheelCollider w in wheels)
				{
					// A wheel touches the ground here only when its height minus its radius is
					// near y = 0, while Unity casts along the suspension against any collider.
					w.grounded = w.transform.position.y - w.radius <= 0.01f;
					if (w.grounded) push += w.motorTorque / w.radius;
					float z = (Quaternion.Inverse(t.rotation) * (w.transform.position - t.position)).z;
					front = Math.Max(front, z);
					rear = Math.Min(rear, z);
					if (z > 0) { steer += w.steerAngle; steering++; }
				}
				Vector3 v = body.velocity + t.forward * (push / body.mass * dt) + body.force / body.mass * dt;
				body.force = Vector3.zero;
				v = v * Math.Max(0, 1 - body.drag * dt);
				float speed = Vector3.Dot(v, t.forward), fall = v.y - (t.position.y > 0 ? gravity * dt : 0);
				if (steering > 0 && front > rear && wheels.Any(w => w.grounded))
					t.rotation = Quaternion.AngleAxis(speed * Mathf.Tan(steer / steering * Mathf.Deg2Rad) / (front - rear) * Mathf.Rad2Deg * dt, Vector3.up) * t.rotation;
				body.velocity = t.forward * speed + Vector3.up * fall;
				Vector3 move = body.velocity * dt;
				int steps = Math.Max(1, (int)Math.Ceiling(move.magnitude / maxMove));
				for (int i = 0; i < steps; i++)
				{
					t.position += move / steps;
					if (t.position.y < 0)
					{
						t.position = new Vector3(t.position.x, 0, t.position.z);
						body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
					}
					Triggers(body, own, triggers);
				}
				foreach (WheelCollider w in wheels)
				{
					w.rpm = speed / (2 * Mathf.PI * w.radius) * 60;
					// The tyre slides forward while its torque works against the motion, by the share of
					// the car's weight that the wheel's push overcomes.
					w.forwardSlip = w.motorTorque * speed < 0 && Math.Abs(speed) > 0.1f ? Math.Abs(w.motorTorque / w.radius) / (body.mass * gravity / wheels.Count) : 0;
					// Sideways slip here follows only speed and steer angle, while Unity derives
					// slip from the tyre's contact velocity against the ground.
					w.sidewaysSlip = speed * Mathf.Sin(w.steerAngle * Mathf.Deg2Rad);
				}
				ContactPoint[] contacts = wheels.Where(w => w.grounded)
					.Select(w => new ContactPoint { thisCollider = w, point = w.transform.position - Vector3.up * w.radius }).ToArray();
				if (contacts.Length > 0)
				{
					touching.Add(body);
					Engine.Send(body.gameObject, "OnCollisionStay", new Collision { contacts = contacts }, false);
				}
				else if (touching.Remove(body))
					Engine.Send(body.gameObject, "OnCollisionExit", new Collision { contacts = contacts }, false);
			}
		}

		private static void Triggers(Rigidbody body, Collider own, List<Collider> triggers)
		{
			foreach (Collider trigger in triggers)
			{
				if (!trigger.Contains(body.transform.position)) inside.Remove((body, trigger));
				else if (BodyOf(trigger) != body && inside.Add((body, trigger)))
				{
					Engine.Send(trigger.gameObject, "OnTriggerEnter", own, false);
					Engine.Send(body.gameObject, "OnTriggerEnter", trigger, false);
				}
			}
		}
	}
}
