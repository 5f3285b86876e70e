// Stands in for the Unity engine: its built-in components, which keep a record and play, draw
// and simulate nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Collision shape; a trigger stops contacts, and the host sends it none.
	/// </summary>
	public class Collider : Component
	{
		public bool isTrigger;
	}

	/// <summary>
	/// Walking body: Move shifts its transform; the host says whether it stands on ground, and on
	/// ground it goes no lower.
	/// </summary>
	public class CharacterController : Collider
	{
		public bool isGrounded;

		public void Move(Vector3 motion)
		{
			if(isGrounded && motion.y < 0)
				motion.y = 0;
			transform.position = transform.position + motion;
		}
	}

	/// <summary>
	/// Physical body: an impulse changes its velocity at once.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if(mode == ForceMode.Impulse)
				velocity = velocity + force / mass;
		}
	}

	/// <summary>
	/// How AddForce applies a force.
	/// </summary>
	public enum ForceMode
	{
		Force,
		Impulse
	}

	/// <summary>
	/// A contact, built by the host from the other object.
	/// </summary>
	public class Collision
	{
		public Collision(GameObject other)
		{
			gameObject = other;
		}

		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	/// <summary>
	/// Sound source: keeps the clips it played, oldest first.
	/// </summary>
	public class AudioSource : Component
	{
		public List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip)
		{
			played.Add(clip);
		}

		internal override void Cloned()
		{
			played = new List<AudioClip>();
		}
	}

	/// <summary>
	/// Sound asset, known by its name.
	/// </summary>
	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Animation asset, known by its name.
	/// </summary>
	public class AnimationClip : Object
	{
	}

	/// <summary>
	/// Animation player: knows which clip plays.
	/// </summary>
	public class Animation : Component
	{
		public WrapMode wrapMode;
		string playing;

		public void Play(string animation, PlayMode mode)
		{
			playing = animation;
		}

		public void Stop(string animation)
		{
			if(playing == animation)
				playing = null;
		}

		public bool IsPlaying(string animation)
		{
			return playing == animation;
		}
	}

	/// <summary>
	/// What an animation does at its end.
	/// </summary>
	public enum WrapMode
	{
		Default,
		Clamp
	}

	/// <summary>
	/// Which animations Play stops.
	/// </summary>
	public enum PlayMode
	{
		StopSameLayer,
		StopAll
	}

	/// <summary>
	/// Camera; the main one is on the object tagged "MainCamera".
	/// </summary>
	public class Camera : Component
	{
		public float fieldOfView = 60;

		public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(obj => obj.camera).FirstOrDefault(camera => camera); } }
	}

	/// <summary>
	/// Drawn mesh: its bounds centre sits at boundsOffset from the pivot, in the object's axes.
	/// </summary>
	public class Renderer : Component
	{
		public Material material = new Material();
		public Vector3 boundsOffset;

		public Bounds bounds { get { return new Bounds { center = transform.position + transform.rotation * boundsOffset }; } }
	}

	/// <summary>
	/// Box around a drawn mesh.
	/// </summary>
	public struct Bounds
	{
		public Vector3 center;
	}

	/// <summary>
	/// Surface settings of a mesh.
	/// </summary>
	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}
}
