// Stand-in for the Unity engine's 2D physics: a body moves by its velocity each frame and, unless
// kinematic, first gains gravity. There is no collision detection: Engine.Collide reports contacts.
namespace UnityEngine
{
	public sealed class Rigidbody2D : Component
	{
		private const float _GRAVITY = -9.81f;

		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float angularDrag;

		/// <summary>
		/// Gravity is always -9.81 here, with no gravity scale, mass or drag, and angularVelocity
		/// never turns the body, unlike Unity.
		/// </summary>
		internal void Step(float frameTime)
		{
			if (!isKinematic)
			{
				velocity.y += _GRAVITY * frameTime;
			}
			transform.position.x += velocity.x * frameTime;
			transform.position.y += velocity.y * frameTime;
		}
	}

	public class Collision2D
	{
		internal Collision2D(GameObject other, float impulse)
		{
			gameObject = other;
			contacts = new[] { new ContactPoint2D { normalImpulse = impulse } };
		}

		public GameObject gameObject { get; }

		public ContactPoint2D[] contacts { get; }
	}

	public struct ContactPoint2D
	{
		public float normalImpulse { get; internal set; }
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0f, 0f); }
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z = 0f)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
