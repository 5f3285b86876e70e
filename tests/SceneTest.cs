using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from an empty scene and does the host's part: objects, touches and frames.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest ()
	{
		Engine.Reset();
	}

	protected static T Add<T> (string name = "Object") where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	protected static void Frames (int count, float step, params Touch[] touches)
	{
		for(int i = 0; i < count; i ++)
		{
			Input.touches = touches;
			Engine.Frame(step);
		}
	}

	// A touch given in GUI coordinates, from the top left.
	protected static Touch Touch (float x, float y, TouchPhase phase, float dragX = 0, float dragY = 0)
	{
		return new Touch { position = new Vector2(x, Screen.height - y), deltaPosition = new Vector2(dragX, dragY), phase = phase };
	}

	protected static GameObject BulletPrefab ()
	{
		GameObject bullet = new GameObject("Bullet") { tag = "Bullet", isPrefab = true };
		bullet.AddComponent<Bullet>().liveTime = 10;
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<Collider>();
		return bullet;
	}

	protected static GameObject[] Tagged (string tag)
	{
		return GameObject.FindGameObjectsWithTag(tag);
	}

	protected static AudioClip[] Clips (params string[] names)
	{
		return names.Select(name => new AudioClip { name = name }).ToArray();
	}

	protected static string[] Played (Component part)
	{
		return part.audio.played.Select(clip => clip.name).ToArray();
	}

	protected static void Near (Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", got " + actual);
	}

	// An angle in 0..360 as -180..180.
	protected static float Signed (float angle)
	{
		return angle > 180 ? angle - 360 : angle;
	}
}
