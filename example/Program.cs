/*
 * Builds one level's objects as its scene would hold them, then drives the engine through four
 * scripted steps, printing what changed. Frame sets one frame's touches and advances the engine by
 * Step. Behaviours wake and start on the first Frame call, after every field here is set.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part for one level: builds it as its scene would hold it, feeds it touches
/// and contacts frame by frame, and prints what the game's code did.
/// </summary>
public static class Program
{
	/// <summary>
	/// 25 frames make the half-second hold, and frames * Step gives the elapsed time in step 4.
	/// </summary>
	const float Step = 0.02f;

	public static void Main ()
	{
		// The interface, with a fire button on the right of the screen.
		GameObject ui = new GameObject("Interface");
		UserInterface userInterface = ui.AddComponent<UserInterface>();
		// RequireComponent on SoundPlayer makes AddComponent add an AudioSource first; step 4
		// reads its played list.
		ui.AddComponent<SoundPlayer>().sounds = new[] { new AudioClip { name = "loose" } };
		FireButton fireButton = ui.AddComponent<FireButton>();

		// Bullets and bots are prefabs, outside the scene until spawned.
		GameObject bullet = new GameObject("Bullet") { tag = "Bullet", isPrefab = true };
		// Prefabs get no events or tag search; Clone does not copy isPrefab, so copies made by
		// Instantiate join the scene.
		bullet.AddComponent<Bullet>().liveTime = 2;
		bullet.GetComponent<Bullet>().damage = 10;
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<Collider>();

		GameObject botPrefab = new GameObject("Bot") { tag = "Bot", isPrefab = true };
		Bot bot = botPrefab.AddComponent<Bot>();
		bot.health = 30;
		bot.attackDelay = 1;
		bot.attackDistance = 12;
		bot.damage = 10;
		// Instantiate remaps fields pointing inside the prefab, so each spawned bot's healthBar,
		// HBGreen and HBRed are its own children.
		bot.healthBar = new GameObject("HealthBar").transform;
		bot.healthBar.parent = botPrefab.transform;
		bot.HBGreen = new GameObject("Green").transform;
		bot.HBGreen.parent = bot.healthBar;
		bot.HBRed = new GameObject("Red").transform;
		bot.HBRed.parent = bot.healthBar;

		// The player walks on the ground and holds the camera with its machine gun.
		GameObject player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<CharacterController>().isGrounded = true;
		FPS fps = player.AddComponent<FPS>();
		PlayerDestroyableObject health = player.AddComponent<PlayerDestroyableObject>();
		health.health = 100;
		health.regenDelay = 1;
		health.regeneration = 1;
		player.AddComponent<JoystickControl>();
		player.AddComponent<DeltaView>();
		player.AddComponent<SmartButton>();

		GameObject view = new GameObject("Camera") { tag = "MainCamera" };
		view.transform.parent = player.transform;
		view.AddComponent<Camera>();
		view.AddComponent<AudioSource>();
		fps.cameraTform = view.transform;
		Machinegun gun = view.AddComponent<Machinegun>();
		gun.fireButton = fireButton;
		gun.bulletPrefab = bullet;
		gun.fireForce = 50;
		gun.fireDelay = 0.1f;
		gun.fireSpread = 1;

		// Bots come from ahead of the player, within their attack distance.
		Spawner spawner = new GameObject("Spawner").AddComponent<Spawner>();
		spawner.transform.position = new Vector3(0, 0, 8);
		spawner.botPrefab = botPrefab;
		spawner.botTarget = player.transform;
		spawner.spawnCount = 1;
		spawner.spawnSpread = 1;
		spawner.spawnTime = 3;

		Console.WriteLine("1. Joystick forward, drag to the right");
		// x 100 is in the left quarter of the 800-pixel screen, so JoystickControl takes finger 0;
		// y 200 is 100 above it, which over radius 100 is a full forward push of (0, 1).
		Frame(Touch(0, 100, 100, TouchPhase.Began));
		for(int i = 0; i < 10; i ++)
			Frame(Touch(0, 100, 200, TouchPhase.Moved), Touch(1, 600, 300, TouchPhase.Moved, 50));
		Frame(Touch(0, 100, 200, TouchPhase.Ended));
		Console.WriteLine("   player at {0}, heading {1:F1} degrees", player.transform.position, player.transform.eulerAngles.y);

		Console.WriteLine("2. Fire button held for half a second");
		Rect button = fireButton.ControlRect;
		float x = button.x + button.width / 2;
		// Touches count from the bottom left and the rect from the top left, so a rect at y 100
		// and 64 high gives touch y 480 - 100 - 32 = 348.
		float y = Screen.height - button.y - button.height / 2;
		Frame(Touch(2, x, y, TouchPhase.Began));
		for(int i = 0; i < 25; i ++)
			Frame(Touch(2, x, y, TouchPhase.Stationary));
		Frame(Touch(2, x, y, TouchPhase.Ended));
		GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");
		Console.WriteLine("   {0} bullets flew, at {1:F1} units a second", bullets.Length, bullets[0].rigidbody.velocity.magnitude);

		Console.WriteLine("3. A bullet hits a bot");
		Bot target = GameObject.FindGameObjectsWithTag("Bot")[0].GetComponent<Bot>();
		// With no physics, the contact is sent by hand: each bullet behaviour that declares
		// OnCollisionEnter gets a Collision with the bot.
		bullets[0].SendMessage("OnCollisionEnter", new Collision(target.gameObject));
		Console.WriteLine("   bot health {0}/{1}; bar green {2:F2} long at x {3:F2}, red {4:F2} long at x {5:F2}", target.currentHealth, target.health,
			target.HBGreen.localScale.z, target.HBGreen.localPosition.x, target.HBRed.localScale.z, target.HBRed.localPosition.x);

		Console.WriteLine("4. The bots attack the player");
		int frames = 0;
		// The cap stops the run after 200 s of game time if the mode stays Game.
		while(userInterface.Mode == InterfaceMode.Game && frames < 10000)
		{
			Frame();
			frames ++;
		}
		// Frame never calls OnGUI, so one pass here clears old labels and draws the final mode.
		Engine.GUIPass();
		Console.WriteLine("   after {0:F1} s and {1} bots: mode {2}, player health {3}", frames * Step, GameObject.FindGameObjectsWithTag("Bot").Length, userInterface.Mode, health.currentHealth);
		Console.WriteLine("   sounds played: {0}", string.Join(", ", ui.GetComponent<AudioSource>().played.Select(clip => clip.name)));
		Console.WriteLine("   labels shown: {0}", string.Join(", ", GUI.labels.Select(label => "\"" + label.text + "\"")));
	}

	static void Frame (params Touch[] touches)
	{
		// Engine.Frame clears touches at its end, so a held finger must be passed every frame; a
		// call with no arguments means no finger down.
		Input.touches = touches;
		Engine.Frame(Step);
	}

	static Touch Touch (int finger, float x, float y, TouchPhase phase, float dragX = 0)
	{
		return new Touch { fingerId = finger, position = new Vector2(x, y), deltaPosition = new Vector2(dragX, 0), phase = phase };
	}
}
