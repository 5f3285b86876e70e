/*
 * Checks firing by pressing the centre of a fire button for set numbers of frames, then counting
 * Bullet-tagged objects and played clips and reading bullet, camera and animation state.
 * BulletPrefab supplies a Bullet with a rigidbody and a collider. Bow wires a Pistol to a bow
 * animation, an arrow object and a camera. Random.seed is fixed wherever spread or sway is drawn,
 * so the picks repeat between runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The guns, the bow and what their bullets do.
/// </summary>
public class WeaponsTests : SceneTest
{
	SmartButton FireButton ()
	{
		SmartButton button = Add<SmartButton>("Fire button");
		button.ControlRect = new Rect(600, 300, 100, 100);
		return button;
	}

	static Touch Press (TouchPhase phase)
	{
		// The point 650, 350 is the centre of the fire button's rect.
		return Touch(650, 350, phase);
	}

	[Fact]
	public void MachinegunFiresEveryFireDelayWhileHeld_FromTheFallbackMuzzle ()
	{
		SmartButton button = FireButton();
		Machinegun gun = Add<Machinegun>("Gun");
		gun.gameObject.AddComponent<AudioSource>();
		gun.fireButton = button;
		gun.bulletPrefab = BulletPrefab();
		gun.fireForce = 20;
		gun.fireDelay = 0.1f;
		gun.shotClips = Clips("bang");
		Frames(1, 0.05f);
		Frames(1, 0.05f, Press(TouchPhase.Began));
		// The press is held over 11 frames of 0.05 s, 0.55 s in all. At a 0.1 s delay this gives
		// the five shots counted below, with one clip each.
		Frames(9, 0.05f, Press(TouchPhase.Stationary));
		Frames(1, 0.05f, Press(TouchPhase.Ended));
		Frames(4, 0.05f);

		GameObject[] bullets = Tagged("Bullet");
		Assert.Equal(5, bullets.Length);
		Assert.Equal(5, Played(gun).Length);
		Assert.All(bullets, bullet => Assert.Equal(20, bullet.rigidbody.velocity.magnitude, 3));
		// The gun sits at the origin, so the first bullet starts 1, -1, 1 away from it, and each
		// bullet's speed equals fireForce.
		Near(new Vector3(1, -1, 1), bullets[0].transform.position);
	}

	[Fact]
	public void ShotgunFiresOneWiderSidewaysVolleyPerPress_UnderOneCooldown ()
	{
		Random.seed = 1;
		SmartButton button = FireButton();
		Shotgun gun = Add<Shotgun>("Shotgun");
		gun.gameObject.AddComponent<AudioSource>();
		gun.fireButton = button;
		gun.bulletPrefab = BulletPrefab();
		gun.fireForce = 20;
		gun.fireDelay = 1;
		gun.fireSpread = 2;
		gun.bulletsPerShot = 12;
		gun.shotClips = Clips("boom");
		// These 11 frames put 1.1 s, more than fireDelay, before the first press.
		Frames(11, 0.1f);
		Frames(1, 0.1f, Press(TouchPhase.Began));
		Frames(3, 0.1f, Press(TouchPhase.Stationary));
		Frames(1, 0.1f, Press(TouchPhase.Ended));
		Frames(1, 0.1f, Press(TouchPhase.Began));
		// One press fires one volley of bulletsPerShot. Holding the press and pressing again 0.5 s
		// later add nothing.
		Assert.Equal(12, Tagged("Bullet").Length);
		Assert.Equal(12, Played(gun).Length);

		float[] pitches = Tagged("Bullet").Select(bullet => Signed(bullet.transform.eulerAngles.x)).ToArray();
		float[] yaws = Tagged("Bullet").Select(bullet => Signed(bullet.transform.eulerAngles.y)).ToArray();
		Assert.All(pitches, pitch => Assert.InRange(pitch, -2.001f, 2.001f));
		// Pitch stays within the fireSpread of 2, while yaw spreads up to twice that, with at
		// least one bullet beyond 2.
		Assert.All(yaws, yaw => Assert.InRange(yaw, -4.001f, 4.001f));
		Assert.Contains(yaws, yaw => yaw < -2 || yaw > 2);

		Frames(6, 0.1f);
		Frames(1, 0.1f, Press(TouchPhase.Began));
		// This press comes 1.2 s after the first volley, past the 1 s cooldown, so a second 12
		// follow.
		Assert.Equal(24, Tagged("Bullet").Length);
	}

	Pistol Bow (out GameObject bow, out GameObject arrow)
	{
		SmartButton button = FireButton();
		Pistol pistol = Add<Pistol>("Bow camera");
		pistol.gameObject.AddComponent<Camera>();
		pistol.gameObject.AddComponent<AudioSource>();
		bow = new GameObject("Bow");
		bow.AddComponent<Animation>();
		arrow = new GameObject("Arrow") { tag = "Arrow" };
		pistol.fireButton = button;
		pistol.bulletPrefab = BulletPrefab();
		pistol.Bow = bow;
		pistol.statStrela = arrow;
		pistol.animhit = new AnimationClip { name = "draw" };
		pistol.animhit2 = new AnimationClip { name = "release" };
		pistol.fireForce = 30;
		pistol.fireDelay = 0.3f;
		pistol.shotCracks = Clips("crack");
		pistol.shotClips = Clips("twang");
		Frames(1, 0.1f);
		return pistol;
	}

	[Fact]
	public void BowZoomsAndDrawsOnPress_SwaysWhileHeld_ShootsOnRelease ()
	{
		Random.seed = 1;
		GameObject bow, arrow;
		Pistol pistol = Bow(out bow, out arrow);
		Frames(1, 0.1f, Press(TouchPhase.Began));
		Assert.Equal(45, pistol.gameObject.camera.fieldOfView);
		Assert.True(bow.animation.IsPlaying("draw"));
		Assert.Equal(new[] { "crack" }, Played(pistol));

		Frames(5, 0.1f, Press(TouchPhase.Stationary));
		Assert.NotEqual(Vector3.zero, pistol.transform.eulerAngles);

		Frames(1, 0.1f, Press(TouchPhase.Ended));
		Assert.Single(Tagged("Bullet"));
		Assert.Equal(60, pistol.gameObject.camera.fieldOfView);
		Assert.True(bow.animation.IsPlaying("release"));
		Assert.Equal(new[] { "crack", "twang" }, Played(pistol));
		// The arrow is absent from the tag search right after release, still absent 0.8 s later,
		// and back by 1 s.
		Assert.Empty(Tagged("Arrow"));
		Frames(8, 0.1f);
		Assert.Empty(Tagged("Arrow"));
		Frames(2, 0.1f);
		Assert.Single(Tagged("Arrow"));
	}

	[Fact]
	public void Bow_ShotHeldBackWhileCooling_StrayReleaseDoesNothing ()
	{
		GameObject bow, arrow;
		Pistol pistol = Bow(out bow, out arrow);
		// Releases without a press before them fire nothing.
		Frames(5, 0.1f, Press(TouchPhase.Ended));
		Assert.Empty(Tagged("Bullet"));

		Frames(1, 0.1f, Press(TouchPhase.Began));
		Frames(1, 0.1f, Press(TouchPhase.Ended));
		Frames(1, 0.1f, Press(TouchPhase.Began));
		Frames(1, 0.1f, Press(TouchPhase.Ended));
		// The second release comes 0.2 s after the first, inside the fireDelay of 0.3, so only one
		// bullet leaves, yet the zoom still returns to 60.
		Assert.Single(Tagged("Bullet"));
		Assert.Equal(60, pistol.gameObject.camera.fieldOfView);
	}

	[Fact]
	public void BotGunFiresByItselfEveryFireDelay ()
	{
		BotMachinegun gun = Add<BotMachinegun>("Bot gun");
		gun.bulletPrefab = BulletPrefab();
		gun.fireForce = 10;
		gun.fireDelay = 0.2f;
		Frames(6, 0.1f);
		// 0.6 s at a 0.2 s delay gives three shots, with no button wired.
		Assert.Equal(3, Tagged("Bullet").Length);
	}

	[Fact]
	public void BulletHurtsTheRootOnceThenExpires_MagicBallAgesOnlyOnceShot ()
	{
		DestroyableObject target = Add<DestroyableObject>("Target");
		target.health = 50;
		GameObject part = new GameObject("Arm");
		part.transform.parent = target.transform;
		Bullet bullet = Add<Bullet>("Bullet");
		bullet.gameObject.AddComponent<Collider>();
		bullet.damage = 10;
		bullet.liveTime = 0.25f;
		MagicBall ball = Add<MagicBall>("Ball");
		ball.liveTime = 0.25f;
		Frames(1, 0.1f);

		bullet.gameObject.SendMessage("OnCollisionEnter", new Collision(part));
		// The hit lands on a child object, yet the root's health drops from 50 to 40, and the
		// collider becomes a trigger.
		Assert.Equal(40, target.currentHealth);
		Assert.True(bullet.gameObject.collider.isTrigger);

		Frames(3, 0.1f);
		// By now 0.4 s has passed against a liveTime of 0.25, so the bullet is destroyed and tests
		// false, while the ball that was never shot remains.
		Assert.False(bullet);
		Assert.True(ball);
		ball.Shot();
		Frames(3, 0.1f);
		// The ball's aging starts at Shot, and 0.3 s later it is gone.
		Assert.False(ball);
	}
}
