using UnityEngine;

/// <summary>
/// Joystick-driven first-person controller: body yaw and camera pitch come from drag deltas,
/// movement from the joystick.
/// </summary>
public class FPC : MonoBehaviour
{
	public float movementSpeed = 20.0f;
	public float jumpSpeed = 8.0f;
	public float inAirMultiplier = 0.25f;
	public Vector2 rotationSpeed = new Vector2(50.0f, 25.0f);
	public Transform cameraTform;
	private Transform tform;
	private float jumpForce;
	private bool jumpUp = false;
	private bool spacePressed = false;

	private Vector3 movement = Vector3.zero;
	private bool canJump = false;
	private bool isJumping = false;

	CharacterController character;
	JoystickControl joy;
	DeltaView deltaView;

	SmartButton jumpButton;

	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////

	protected virtual void Start ()
	{
		tform = transform;
		character = GetComponent<CharacterController>();
		joy = GetComponent<JoystickControl>();
		deltaView = GetComponent<DeltaView>();
		jumpButton = GetComponent<SmartButton>();
		// A shown banner takes its height off the usable screen, so the button is placed within
		// the remaining area.
		float screenHeightForGame = Interface.BannerShow ? Screen.height - Interface.bannerSizeY : Screen.height;
		jumpButton.ControlRect = new Rect(Screen.width * 0.25f, screenHeightForGame * 0.75f, Interface.defaultButtonSizeX*1.5f, Interface.defaultButtonSizeY*1.5f);
	}

	protected virtual void Update ()
	{
		// A key press lasts one rendered frame, which may have no physics step, so it is kept
		// for the next FixedUpdate.
		if(Input.GetKeyDown(KeyCode.Space))
		{
			spacePressed = true;
		}
		if(UserInterface.Instance.Mode == InterfaceMode.Game)
		{
			// Yaw turns the whole body, so joystick movement follows the view direction.
			tform.Rotate(0, deltaView.delta.x, 0, Space.Self);
			UpdateCameraRotation();
		}
	}

	void CalculateMovement()
	{
		// Joystick x/y map to local right/forward, then into world space.
		movement = tform.TransformDirection( new Vector3(joy.joyPosition.x, 0, joy.joyPosition.y) );
		
		// Only the input is scaled by movementSpeed; a tenth of gravity is added after it, so the
		// jump force can outweigh it.
		movement *= movementSpeed;
		movement += Physics.gravity / 10;
		
		if(spacePressed || jumpButton.buttonState == SmartButton.ButtonState.Stay)
		{
		    // Jumps only start from the ground; holding the button in the air does nothing.
		    if(character.isGrounded)
			{
		        jumpUp = true;
				jumpForce = jumpSpeed;
			}
		}
		spacePressed = false;

		CalcJump();

		movement += Vector3.up * jumpForce;
		// Scaled by frame time because CharacterController.Move takes a displacement, not a
		// velocity.
		movement *= Time.deltaTime;
	}

	void CalcJump()
	{
		if(jumpUp)
		{
			// Jump force drops by 1 per physics step: jumpSpeed 8 lasts about 9 steps.
			jumpForce -= 1;
			if(jumpForce < 0)
			{
				jumpUp = false;
			}
		}
		else
		{
			jumpForce = 0;
		}
	}

	protected virtual void FixedUpdate()
	{
		// Movement is computed in FixedUpdate, so the jump decay is tied to the physics rate.
		CalculateMovement ();
		
		character.Move(movement);
	}

	void UpdateCameraRotation()
	{
		// Per-frame pitch change is limited to ±5 degrees.
		cameraTform.Rotate(Mathf.Clamp(deltaView.delta.y, -5f, 5f), 0, 0, Space.Self);

		float angle = cameraTform.localEulerAngles.x;
		// Euler angles come back as 0..360; this maps them to -180..180, e.g. 350 becomes -10.
		if(Mathf.Abs (angle) > 180f)
		{
			angle -= 360f * Mathf.Sign(angle);
		}
		// Pitch is held within ±45 degrees by snapping back to the limit.
		if(Mathf.Abs(angle) > 45f)
		{
			Quaternion rot = Quaternion.Euler(45f * Mathf.Sign(angle), cameraTform.localEulerAngles.y, cameraTform.localEulerAngles.z);
			cameraTform.localRotation = rot;
		}
	}
}
