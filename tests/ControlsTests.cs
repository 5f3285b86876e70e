/*
 * Checks the first-person controls by building a player with Player, feeding touches in GUI
 * coordinates frame by frame, and reading back the body's yaw, the camera child's pitch and the
 * distance moved in one frame from Move. The fields hold the parts made by the latest Player call,
 * so only tests that call Player use them. The button, layout, interface and sound tests build
 * their own objects.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Walking, looking and jumping; on-screen buttons; the interface and its sounds.
/// </summary>
public class ControlsTests : SceneTest
{
	/// <summary>
	/// FPS is stored in a field of type FPC, so FPS derives from FPC.
	/// </summary>
	FPC fpc;
	CharacterController body;
	Transform view;

	/// <summary>
	/// Builds the interface and a player tagged Player with walking, joystick, look and jump-button
	/// components, plus a camera child wired as cameraTform. It then runs one 0.1 s frame so each
	/// test starts from a scene that has already been stepped.
	/// </summary>
	UserInterface Player (bool grounded)
	{
		UserInterface ui = Add<UserInterface>("Interface");
		GameObject player = new GameObject("Player") { tag = "Player" };
		body = player.AddComponent<CharacterController>();
		body.isGrounded = grounded;
		fpc = player.AddComponent<FPS>();
		player.AddComponent<JoystickControl>();
		player.AddComponent<DeltaView>();
		player.AddComponent<SmartButton>();
		view = new GameObject("Camera").transform;
		view.parent = player.transform;
		fpc.cameraTform = view;
		Frames(1, 0.1f);
		return ui;
	}

	Vector3 Move (params Touch[] touches)
	{
		Vector3 before = fpc.transform.position;
		Frames(1, 0.1f, touches);
		return fpc.transform.position - before;
	}

	[Fact]
	public void DragTurnsAndPitches_JoystickWalksAlongFacing_SpaceJumps ()
	{
		Player(false);
		// Dragging right and up turns right and looks up.
		Frames(1, 0.1f, Touch(600, 200, TouchPhase.Moved, 450, 20));
		Frames(1, 0.1f);
		// A 450 px drag gave 90 degrees of yaw and a 20 px drag gave -4 degrees of pitch, so both
		// axes turn 0.2 degrees per pixel, and an upward drag pitches negative.
		Assert.Equal(90, fpc.transform.eulerAngles.y, 2);
		Assert.Equal(-4, Signed(view.localEulerAngles.x), 2);

		// Past full forward on the joystick, which holds at 1, with a tenth of gravity pulling down.
		Frames(1, 0.1f, Touch(50, 400, TouchPhase.Began));
		Frames(1, 0.1f, Touch(50, 250, TouchPhase.Moved));
		// The thumb moved 150 px up from where it began. The 2 lies along x because the body now
		// faces 90 degrees, and the 0.0981 drop is 9.81 × 0.1 × 0.1.
		Near(new Vector3(2, -0.0981f, 0), Move(Touch(50, 250, TouchPhase.Stationary)));

		// Space, read on a rendered frame, jumps at the next physics step.
		body.isGrounded = true;
		Input.PressKey(KeyCode.Space);
		Frames(1, 0.1f);
		Assert.True(Move().y > 0);
	}

	[Fact]
	public void Look_PitchHeldWithin45BothWays ()
	{
		Player(false);
		// At 0.2 degrees per pixel, each frame adds 20 degrees, so 12 frames would reach 240
		// without the limit. The 25 frames the other way more than cover the 90 degrees from +45
		// to -45.
		Frames(12, 0.1f, Touch(600, 200, TouchPhase.Moved, 0, -100));
		Frames(1, 0.1f);
		Assert.Equal(45, Signed(view.localEulerAngles.x), 2);
		Frames(25, 0.1f, Touch(600, 200, TouchPhase.Moved, 0, 100));
		Frames(1, 0.1f);
		Assert.Equal(-45, Signed(view.localEulerAngles.x), 2);
	}

	[Fact]
	public void Jump_OnlyFromTheGround_ByKeyOrButton_AndNoTurningOutsideGame ()
	{
		UserInterface ui = Player(false);
		Input.PressKey(KeyCode.Space);
		Frames(1, 0.1f);
		// The body is not grounded, so Space gives no lift and only the 0.0981 drop from gravity
		// remains.
		Assert.Equal(-0.0981f, Move().y, 3);

		// The jump button is held on the frame after it is touched.
		body.isGrounded = true;
		// The point 250, 400 falls inside the jump button's rect, which spans 200..296 by 360..456
		// as checked in the layout test.
		Frames(1, 0.1f, Touch(250, 400, TouchPhase.Began));
		Frames(1, 0.1f, Touch(250, 400, TouchPhase.Stationary));
		Assert.True(Move().y > 0);

		ui.Mode = InterfaceMode.Loose;
		Frames(2, 0.1f, Touch(600, 200, TouchPhase.Moved, 100, 100));
		Assert.Equal(0, fpc.transform.eulerAngles.y, 2);
		Assert.Equal(0, Signed(view.localEulerAngles.x), 2);
	}

	[Fact]
	public void Button_GoesDownStayUpThenRests ()
	{
		SmartButton button = Add<SmartButton>();
		button.ControlRect = new Rect(100, 100, 50, 50);
		Frames(1, 0.1f, Touch(120, 120, TouchPhase.Began));
		Assert.Equal(SmartButton.ButtonState.Down, button.buttonState);
		Frames(1, 0.1f, Touch(120, 120, TouchPhase.Stationary));
		Assert.Equal(SmartButton.ButtonState.Stay, button.buttonState);
		Frames(1, 0.1f, Touch(120, 120, TouchPhase.Ended));
		Assert.Equal(SmartButton.ButtonState.Up, button.buttonState);
		Frames(1, 0.1f);
		Assert.Equal(SmartButton.ButtonState.None, button.buttonState);
	}

	[Fact]
	public void Button_TouchedOutsideItsRect_StaysAtRest ()
	{
		SmartButton button = Add<SmartButton>();
		button.ControlRect = new Rect(100, 100, 50, 50);
		// Each touch misses on one axis only: first x 160, then y 160, both past the rect's far
		// edge at 150.
		Frames(1, 0.1f, Touch(160, 120, TouchPhase.Began));
		Frames(1, 0.1f, Touch(120, 160, TouchPhase.Began));
		Assert.Equal(SmartButton.ButtonState.None, button.buttonState);
	}

	[Fact]
	public void Layout_FireButtonRightOfThePlayableArea_JumpButtonByFPC ()
	{
		FireButton fire = Add<FireButton>();
		Player(false);
		// The fire button is added before Player, and Player's frame lays it out, with y set to
		// 68% of a height of 480.
		Assert.Equal(new Rect(640, 480 * 0.68f, 128, 128), fire.ControlRect);
		Assert.Equal(new Rect(200, 360, 96, 96), fpc.GetComponent<SmartButton>().ControlRect);

		Interface.BannerShow = true;
		try
		{
			FireButton belowBanner = Add<FireButton>();
			Frames(1, 0.1f);
			// With the banner shown, the height used drops by 50, from 480 to 430, before the same
			// 0.68 scale is applied.
			Assert.Equal(430 * 0.68f, belowBanner.ControlRect.y, 3);
		}
		finally
		{
			// BannerShow is static, so it is set back even when an assertion throws, which keeps
			// it from carrying into later tests.
			Interface.BannerShow = false;
		}
	}

	[Fact]
	public void InterfaceShowsLeftUpTextInGame_AndAWinAndALoseScreen ()
	{
		UserInterface ui = Add<UserInterface>();
		Frames(1, 0.1f);
		Assert.Same(ui, UserInterface.Instance);
		ui.LeftUpText = "3/5";
		Engine.GUIPass();
		(Rect position, string text) label = Assert.Single(GUI.labels);
		Assert.Equal("3/5", label.text);
		Assert.True(label.position.x < 20 && label.position.y < 20);

		ui.Mode = InterfaceMode.Win;
		Engine.GUIPass();
		(Rect position, string text) win = Assert.Single(GUI.labels);
		Assert.Equal(400, win.position.x + win.position.width / 2);
		Assert.Equal(240, win.position.y + win.position.height / 2);

		ui.Mode = InterfaceMode.Loose;
		Engine.GUIPass();
		// The lose screen shows one label with its own text, and the win text also differs from
		// the counter's.
		Assert.NotEqual(win.text, Assert.Single(GUI.labels).text);
		Assert.NotEqual(label.text, win.text);
	}

	[Fact]
	public void SoundPlayerPlaysASoundByItsName ()
	{
		SoundPlayer player = Add<SoundPlayer>();
		player.sounds = Clips("win", "loose");
		Frames(1, 0.1f);
		// PlaySound is static and finds the clip only by its name in the sounds of the component
		// added above, after one frame has run.
		SoundPlayer.PlaySound("loose");
		Assert.Equal(new[] { "loose" }, Played(player));
	}
}
