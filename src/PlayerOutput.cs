/*
 * Drives a player character that walks along its local x axis, turns in quarter-turn steps, jumps,
 * and can ride and steer a raft. Outside callers feed input through SetHorizontalValue,
 * SetVerticalValue and SetJumpValue. These either store the input for Update and FixedUpdate or,
 * while isControllingRaft is set, forward it to the raft's RaftOutput and the StickController.
 * Update turns input into faceDirection changes and jump starts, and eases body and bodyJump
 * toward poses every frame. FixedUpdate applies gravity, yaw and walking to the transform. OnRaft
 * has to run before ControlRaft, LoseRaftControl, LeaveRaft or any raft forwarding, since those
 * use the raftCon it sets.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerOutput : MonoBehaviour
{
	private float walkValue;

	private int turnValue;

	private bool jumpValue;

	private bool lastJumpValue;

	private int lastTurnValue;

	private float lastTurnTimer;

	private float walkSpeed;

	/// <summary>
	/// True when the last nonzero walk input was positive; it picks mirrored poses and decides
	/// which way a turn input rotates.
	/// </summary>
	private bool walkDirection;

	private bool lastWalkDirection;

	private bool wd;

	/// <summary>
	/// Facing in quarter turns, 0 to 3; FixedUpdate eases the yaw toward faceDirection * 90
	/// degrees.
	/// </summary>
	private int faceDirection;

	private float theGravity;

	private bool isGrounded;

	/// <summary>
	/// Vertical speed integrated in FixedUpdate while airborne; set to 5 when a jump starts, zeroed
	/// on landing or by FallDown.
	/// </summary>
	private float jumpSpeed;

	private RaftOutput raftCon;

	public bool isControllingRaft;

	/// <summary>
	/// Seconds since raft control was last taken or released; raft input and toggling wait until it
	/// exceeds 1.5.
	/// </summary>
	private float controlTimer;

	public bool isOnRaft;

	public bool canControlRaft;

	/// <summary>
	/// Update uses elements 0 to 2, so it needs at least three; 0 and 1 must carry a BodyColor and
	/// 2 a LegController, while LateUpdate touches every element.
	/// </summary>
	public Transform[] body;

	/// <summary>
	/// JumpAnime uses elements 0 to 3, and the raft code needs an ArmController on element 2.
	/// </summary>
	public Transform[] bodyJump;

	/// <summary>
	/// Scales the random colour drift: 1 while idle, 3 while walking.
	/// </summary>
	private float changeValue;

	private float moveTimer;

	/// <summary>
	/// Seconds airborne; a landing after more than 0.5 seconds plays the landing animation.
	/// </summary>
	private float skyTimer;

	private bool feetTurn;

	private float yRot;

	/// <summary>
	/// Time of the last jump or long landing; a new jump needs 2 seconds after it.
	/// </summary>
	private float lastJump;

	/// <summary>
	/// Selects the JumpAnime branch: 0 rest pose, 1 jump, 2 landing, 3 taking or releasing raft
	/// control; k holds its progress.
	/// </summary>
	private int jumpAnimeState;

	/// <summary>
	/// Seconds the raft input has been held; forwarding stops after 5 until the input returns to
	/// zero.
	/// </summary>
	private float raftTimer;

	private float i;

	private float k;

	public StickController theStick;

	public PlayerOutput()
	{
		walkSpeed = 0.05f;
		walkDirection = true;
		lastWalkDirection = true;
		wd = true;
	}

	public virtual void Awake()
	{
		// Yaw is 0 to 360, so dividing by 90 and truncating gives 0 to 3: 89.9 gives 0, 270 gives
		// 3.
		faceDirection = (int)(transform.eulerAngles.y / 90f);
		// Read once here, so later changes to Physics.gravity are not picked up.
		theGravity = Physics.gravity.y;
	}

	public virtual void Update()
	{
		controlTimer += Time.deltaTime;
		if (isGrounded) skyTimer = 0f;
		else skyTimer += Time.deltaTime;
		if (!isControllingRaft && isGrounded)
		{
			if (walkValue > 0f) walkDirection = true;
			else if (walkValue < 0f) walkDirection = false;
			// Turns only when the turn input changes, and lastTurnValue is updated even when the
			// 0.5 second cooldown blocks, so holding the input after a blocked change never turns
			// later.
			if (lastTurnValue != turnValue)
			{
				if (Time.time - lastTurnTimer > 0.5f)
				{
					// A turn of 1 lowers faceDirection when walking forward and raises it when
					// walking backward, so one input turns the same way relative to the walk;
					// feetTurn records which way the legs swing.
					if (turnValue == 1)
					{
						if (walkDirection)
						{
							faceDirection--;
							feetTurn = false;
						}
						else
						{
							faceDirection++;
							feetTurn = true;
						}
						lastTurnTimer = Time.time;
					}
					else if (turnValue == -1)
					{
						if (walkDirection)
						{
							faceDirection++;
							feetTurn = true;
						}
						else
						{
							faceDirection--;
							feetTurn = false;
						}
						lastTurnTimer = Time.time;
					}
					// Wraps into 0 to 3: -1 becomes 3 and 4 becomes 0.
					faceDirection = (faceDirection + 4) % 4;
				}
			}
			lastTurnValue = turnValue;
			// Needs jumpValue, ground contact and 2 seconds since lastJump; FixedUpdate then
			// carries the jump from jumpSpeed 5.
			if (jumpValue && Time.time - lastJump > 2f)
			{
				isGrounded = false;
				jumpSpeed = 5f;
				lastJump = Time.time;
				jumpAnimeState = 1;
				k = 0f;
			}
		}
		// Distance in degrees from the yaw to the nearest multiple of 90: 93 gives |(|3-45|)-45| =
		// 3, and 45 gives 45. Below 10 the character counts as facing along an axis; otherwise it
		// is mid-turn.
		float angleOffset = Mathf.Abs(Mathf.Abs(transform.eulerAngles.y % 90f - 45f) - 45f);
		if (angleOffset < 10f)
		{
			// Leans body[0] and body[1] on z toward 210 or 150 degrees by walk direction, body[0]
			// at twice the rate.
			if (walkDirection)
			{
				Vector3 headAngles = body[0].localEulerAngles;
				headAngles.z = Mathf.LerpAngle(headAngles.z, 210f, 2f * Time.deltaTime);
				body[0].localEulerAngles = headAngles;
				Vector3 trunkAngles = body[1].localEulerAngles;
				trunkAngles.z = Mathf.LerpAngle(trunkAngles.z, 210f, 1f * Time.deltaTime);
				body[1].localEulerAngles = trunkAngles;
			}
			else
			{
				Vector3 headAngles = body[0].localEulerAngles;
				headAngles.z = Mathf.LerpAngle(headAngles.z, 150f, 2f * Time.deltaTime);
				body[0].localEulerAngles = headAngles;
				Vector3 trunkAngles = body[1].localEulerAngles;
				trunkAngles.z = Mathf.LerpAngle(trunkAngles.z, 150f, 1f * Time.deltaTime);
				body[1].localEulerAngles = trunkAngles;
			}
		}
		else
		{
			// Mid-turn: straighten to 180, swing body[2] to the side feetTurn names, and while
			// steering turn the stick toward -90.
			Vector3 headAngles = body[0].localEulerAngles;
			headAngles.z = Mathf.LerpAngle(headAngles.z, 180f, Time.deltaTime);
			body[0].localEulerAngles = headAngles;
			Vector3 trunkAngles = body[1].localEulerAngles;
			trunkAngles.z = Mathf.LerpAngle(trunkAngles.z, 180f, 0.5f * Time.deltaTime);
			body[1].localEulerAngles = trunkAngles;
			Vector3 legAngles = body[2].localEulerAngles;
			if (feetTurn)
			{
				legAngles.z = Mathf.LerpAngle(legAngles.z, 150f, 5f * Time.deltaTime);
			}
			else
			{
				legAngles.z = Mathf.LerpAngle(legAngles.z, 210f, 5f * Time.deltaTime);
			}
			body[2].localEulerAngles = legAngles;
			Vector3 legPosition = body[2].localPosition;
			legPosition.x = Mathf.LerpAngle(legPosition.x, 0f, 1f * Time.deltaTime);
			body[2].localPosition = legPosition;
			if (isControllingRaft)
			{
				Vector3 stickAngles = theStick.transform.localEulerAngles;
				stickAngles.y = Mathf.LerpAngle(stickAngles.y, -90f, 2f * Time.deltaTime);
				theStick.transform.localEulerAngles = stickAngles;
			}
		}
		// Idle: legs stop walking and settle at 168 or 192 degrees with an x offset of +0.1 or
		// -0.1, while their aValue drifts randomly within 0 to 1.
		if (walkValue == 0f)
		{
			((LegController)body[2].GetComponent(typeof(LegController))).isWalking = false;
			if (walkDirection)
			{
				Vector3 legAngles = body[2].localEulerAngles;
				legAngles.z = Mathf.LerpAngle(legAngles.z, 168f, 1f * Time.deltaTime);
				body[2].localEulerAngles = legAngles;
				Vector3 legPosition = body[2].localPosition;
				legPosition.x = Mathf.Lerp(legPosition.x, 0.1f, 1f * Time.deltaTime);
				body[2].localPosition = legPosition;
			}
			else
			{
				Vector3 legAngles = body[2].localEulerAngles;
				legAngles.z = Mathf.LerpAngle(legAngles.z, 192f, 1f * Time.deltaTime);
				body[2].localEulerAngles = legAngles;
				Vector3 legPosition = body[2].localPosition;
				legPosition.x = Mathf.Lerp(legPosition.x, -0.1f, 1f * Time.deltaTime);
				body[2].localPosition = legPosition;
			}
			changeValue = 1f;
			((LegController)body[2].GetComponent(typeof(LegController))).aValue += 2f * Time.deltaTime * changeValue * (UnityEngine.Random.value - 0.5f);
			((LegController)body[2].GetComponent(typeof(LegController))).aValue = Mathf.Clamp01(((LegController)body[2].GetComponent(typeof(LegController))).aValue);
			moveTimer = 0f;
		}
		else
		{
			((LegController)body[2].GetComponent(typeof(LegController))).isWalking = isGrounded;
			((LegController)body[2].GetComponent(typeof(LegController))).walkDirection = walkDirection;
			changeValue = 3f;
			Vector3 centerPosition = body[2].localPosition;
			centerPosition.x = Mathf.LerpAngle(centerPosition.x, 0f, 1f * Time.deltaTime);
			body[2].localPosition = centerPosition;
			if (walkDirection)
			{
				Vector3 legAngles = body[2].localEulerAngles;
				legAngles.z = Mathf.LerpAngle(legAngles.z, 150f, 1f * Time.deltaTime);
				body[2].localEulerAngles = legAngles;
				Vector3 legPosition = body[2].localPosition;
				legPosition.x = Mathf.Lerp(legPosition.x, 0.2f, 0.2f * Time.deltaTime);
				body[2].localPosition = legPosition;
			}
			else
			{
				Vector3 legAngles = body[2].localEulerAngles;
				legAngles.z = Mathf.LerpAngle(legAngles.z, 210f, 1f * Time.deltaTime);
				body[2].localEulerAngles = legAngles;
				Vector3 legPosition = body[2].localPosition;
				legPosition.x = Mathf.Lerp(legPosition.x, -0.2f, 0.2f * Time.deltaTime);
				body[2].localPosition = legPosition;
			}
			((LegController)body[2].GetComponent(typeof(LegController))).aValue = Mathf.PingPong(1.5f * moveTimer, 1f);
			moveTimer += Time.deltaTime;
		}
		// Each step is 2*dt*changeValue*(random-0.5), so at most ±dt*changeValue: with dt 0.02
		// while walking, ±0.06 per frame, then clamped to 0..1.
		for (i = 0f; i < 2f; i += 1f)
		{
			((BodyColor)body[(int)i].GetComponent(typeof(BodyColor))).aValue += 2f * Time.deltaTime * changeValue * (UnityEngine.Random.value - 0.5f);
			((BodyColor)body[(int)i].GetComponent(typeof(BodyColor))).aValue = Mathf.Clamp01(((BodyColor)body[(int)i].GetComponent(typeof(BodyColor))).aValue);
		}
		// yRot changes sign with the walk direction so the y twists below mirror with it; their
		// targets scale it by -500, 400 and 750, signs swapped when walking backward.
		if (lastWalkDirection != walkDirection) yRot = -yRot;
		if (walkDirection)
		{
			Vector3 headAngles = body[0].localEulerAngles;
			headAngles.y = Mathf.LerpAngle(headAngles.y, -500f * yRot, 0.2f * Time.deltaTime);
			body[0].localEulerAngles = headAngles;
			Vector3 trunkAngles = body[1].localEulerAngles;
			trunkAngles.y = Mathf.LerpAngle(trunkAngles.y, 400f * yRot, 0.2f * Time.deltaTime);
			body[1].localEulerAngles = trunkAngles;
			Vector3 legAngles = body[2].localEulerAngles;
			legAngles.y = Mathf.LerpAngle(legAngles.y, 750f * yRot, 0.3f * Time.deltaTime);
			body[2].localEulerAngles = legAngles;
		}
		else
		{
			Vector3 headAngles = body[0].localEulerAngles;
			headAngles.y = Mathf.LerpAngle(headAngles.y, 500f * yRot, 0.2f * Time.deltaTime);
			body[0].localEulerAngles = headAngles;
			Vector3 trunkAngles = body[1].localEulerAngles;
			trunkAngles.y = Mathf.LerpAngle(trunkAngles.y, -400f * yRot, 0.2f * Time.deltaTime);
			body[1].localEulerAngles = trunkAngles;
			Vector3 legAngles = body[2].localEulerAngles;
			legAngles.y = Mathf.LerpAngle(legAngles.y, -750f * yRot, 0.3f * Time.deltaTime);
			body[2].localEulerAngles = legAngles;
		}
		lastWalkDirection = walkDirection;
		JumpAnime(jumpAnimeState);
	}

	public virtual void LateUpdate()
	{
		// Each body GameObject is deactivated and reactivated every frame, which in Unity runs
		// their OnDisable and OnEnable callbacks.
		for (int index = 0; index < body.Length; index++)
		{
			body[index].gameObject.SetActive(false);
			body[index].gameObject.SetActive(true);
		}
	}

	public virtual void FixedUpdate()
	{
		if (!isControllingRaft)
		{
			rigidbody.isKinematic = false;
			if (!isGrounded)
			{
				// Velocity is updated before position: jumpSpeed 5, gravity -9.81 and step 0.02
				// give 4.80 and a rise of about 0.096.
				jumpSpeed += theGravity * Time.fixedDeltaTime;
				Vector3 position = transform.position;
				position.y = transform.position.y + jumpSpeed * Time.fixedDeltaTime;
				transform.position = position;
			}
			Vector3 angles = transform.eulerAngles;
			angles.y = Mathf.LerpAngle(angles.y, faceDirection * 90f, Time.fixedDeltaTime);
			transform.eulerAngles = angles;
			// Moves along local +x at 0.75 * walkValue units per second, so a walkValue of -1
			// moves backward without turning.
			transform.position = transform.position + 0.75f * transform.TransformDirection(Vector3.right) * Time.fixedDeltaTime * walkValue;
		}
		else
		{
			// Kinematic while steering, so physics no longer moves the body; the z roll settles to
			// 180 if it lies between 90 and 270, otherwise to 0.
			rigidbody.isKinematic = true;
			Vector3 angles = transform.localEulerAngles;
			if (angles.z > 90f && angles.z <= 270f)
			{
				angles.z = Mathf.LerpAngle(angles.z, 180f, Time.fixedDeltaTime * 3f);
			}
			else
			{
				angles.z = Mathf.LerpAngle(angles.z, 0f, Time.fixedDeltaTime * 3f);
			}
			transform.localEulerAngles = angles;
		}
	}

	public virtual void JumpAnime(int v)
	{
		float amount;
		// State 0 restores the rest pose: z offsets 0, and bodyJump[3] gets z scale 1 and z
		// rotation 0.
		if (jumpAnimeState == 0)
		{
			for (int index = 0; index < 3; index++)
			{
				Vector3 position = bodyJump[index].localPosition;
				position.z = 0f;
				bodyJump[index].localPosition = position;
			}
			Vector3 scale = bodyJump[3].localScale;
			scale.z = 1f;
			bodyJump[3].localScale = scale;
			Vector3 angles = bodyJump[3].localEulerAngles;
			angles.z = 0f;
			bodyJump[3].localEulerAngles = angles;
		}
		else if (jumpAnimeState == 1)
		{
			// k climbs 0.1 per frame and amount is a triangle peaking at 0.5; at k 0.7, amount 0.3
			// puts bodyJump[0..2] at z -0.3 and gives bodyJump[3] z scale 0.85 and roll 15. Steps
			// count frames, not seconds.
			k += 0.1f;
			if (k > 1f) jumpAnimeState = 0;
			if (k > 0.5f) amount = 1f - k;
			else amount = k;
			for (int index = 0; index < 3; index++)
			{
				Vector3 position = bodyJump[index].localPosition;
				position.z = -amount;
				bodyJump[index].localPosition = position;
			}
			Vector3 scale = bodyJump[3].localScale;
			scale.z = 1f - 0.5f * amount;
			bodyJump[3].localScale = scale;
			Vector3 angles = bodyJump[3].localEulerAngles;
			angles.z = 50f * amount;
			bodyJump[3].localEulerAngles = angles;
		}
		else if (jumpAnimeState == 2)
		{
			// Same shape at half the step and half the length, peaking at 0.25.
			k += 0.05f;
			if (k > 0.5f) jumpAnimeState = 0;
			if (k > 0.25f) amount = 0.5f - k;
			else amount = k;
			for (int index = 0; index < 3; index++)
			{
				Vector3 position = bodyJump[index].localPosition;
				position.z = -amount;
				bodyJump[index].localPosition = position;
			}
			Vector3 scale = bodyJump[3].localScale;
			scale.z = 1f - 0.5f * amount;
			bodyJump[3].localScale = scale;
			Vector3 angles = bodyJump[3].localEulerAngles;
			angles.z = 50f * amount;
			bodyJump[3].localEulerAngles = angles;
		}
		else if (jumpAnimeState == 3)
		{
			// Slowest, 0.02 per frame (about 50 frames); at the 0.5 peak bodyJump[0] reaches z
			// -1.75, bodyJump[1] and [2] -1.5, and bodyJump[3] is squashed to z scale 0.5.
			k += 0.02f;
			if (k > 1f) jumpAnimeState = 0;
			if (k > 0.5f) amount = 1f - k;
			else amount = k;
			Vector3 firstPosition = bodyJump[0].localPosition;
			firstPosition.z = -3.5f * amount;
			bodyJump[0].localPosition = firstPosition;
			for (int index = 1; index < 3; index++)
			{
				Vector3 position = bodyJump[index].localPosition;
				position.z = -3f * amount;
				bodyJump[index].localPosition = position;
			}
			Vector3 lastPosition = bodyJump[3].localPosition;
			lastPosition.z = -0.5f * amount;
			bodyJump[3].localPosition = lastPosition;
			Vector3 scale = bodyJump[3].localScale;
			scale.z = 1f - 1f * amount;
			bodyJump[3].localScale = scale;
		}
	}

	public virtual bool GetWalkDirection()
	{
		return walkDirection;
	}

	public virtual float RotLerp(float from, float to, float t)
	{
		// Unwraps one side so the lerp crosses 0/360 the short way: 350 to 90 becomes -10 to 90,
		// 10 to 270 becomes 370 to 270, and 300 to 0 becomes 300 to 360. Other targets pass
		// through unchanged.
		if (to == 90f && from > 270f) from -= 360f;
		else if (to == 270f && from < 90f) from += 360f;
		else if (to == 0f && from > 180f) to += 360f;
		return Mathf.Lerp(from, to, t);
	}

	public virtual void SetHorizontalValue(float theValue)
	{
		if (isControllingRaft)
		{
			raftTimer += Time.deltaTime;
			if (theValue != 0f)
			{
				// Forwarding stops once input has been held 5 seconds and resumes only after a
				// zero input resets raftTimer; nothing is forwarded while controlTimer is within
				// its 1.5 second cooldown.
				if (raftTimer < 5f)
				{
					if (controlTimer > 1.5f)
					{
						theStick.SetState(2);
						((ArmController)bodyJump[2].GetComponent(typeof(ArmController))).downOrUp = false;
						if (theStick.IsStop()) theValue *= 0.01f;
						// Pushing along walkDirection passes the full value and pushing against it
						// half: walkDirection true with -1 sends -0.5 and SetDir(false).
						if (theValue > 0f == walkDirection)
						{
							raftCon.SetHorizontalValue(theValue);
							theStick.SetDir(true);
						}
						else
						{
							raftCon.SetHorizontalValue(0.5f * theValue);
							theStick.SetDir(false);
						}
					}
				}
			}
			else
			{
				if (controlTimer > 1.5f)
				{
					theStick.SetState(3);
					((ArmController)bodyJump[2].GetComponent(typeof(ArmController))).downOrUp = false;
					raftTimer = 0f;
					raftCon.SetHorizontalValue(0f);
				}
			}
		}
		else walkValue = theValue;
	}

	public virtual void SetVerticalValue(int theValue)
	{
		if (isControllingRaft)
		{
			// Turn input reaches the raft only while the stick is moving and in state 2, which
			// SetHorizontalValue sets while pushing.
			if (!theStick.IsStop())
			{
				if (theStick.GetState() == 2)
				{
					raftCon.SetVerticalValue(theValue);
				}
			}
		}
		else turnValue = theValue;
	}

	public virtual void SetJumpValue(bool theValue)
	{
		if (isControllingRaft)
		{
			// Acts only on the call where the input goes from released to pressed.
			if (theValue && !lastJumpValue && controlTimer > 1.5f)
			{
				LoseRaftControl();
				controlTimer = 0f;
				theStick.SetState(0);
				((ArmController)bodyJump[2].GetComponent(typeof(ArmController))).downOrUp = true;
				raftTimer = 0f;
			}
		}
		else if (isOnRaft)
		{
			// While canControlRaft, a press that fails the checks below is used up and never
			// becomes a jump.
			if (canControlRaft && theValue && !lastJumpValue)
			{
				// Equal parity means facing the raft's way or the opposite way, not across it:
				// faceDirection 1 with raft 3 passes, and ControlRaft then sets walkDirection
				// false. The yaw must also be within 1 degree of an axis.
				if (faceDirection % 2 == raftCon.faceDirection % 2 && controlTimer > 1.5f)
				{
					if (Mathf.Abs(Mathf.Abs(transform.eulerAngles.y % 90f - 45f) - 45f) < 1f)
					{
						ControlRaft();
						controlTimer = 0f;
						theStick.SetState(1, transform.localPosition.x);
						((ArmController)bodyJump[2].GetComponent(typeof(ArmController))).downOrUp = true;
						Vector3 stickPosition = theStick.transform.localPosition;
						stickPosition.y = transform.localPosition.y;
						theStick.transform.localPosition = stickPosition;
						raftTimer = 0f;
					}
				}
			}
			else if (!lastJumpValue) jumpValue = theValue;
		}
		else if (!lastJumpValue) jumpValue = theValue;
		// jumpValue is written only when the previous input was released, so it rises on a press
		// and falls one call after the release.
		lastJumpValue = theValue;
	}

	public virtual void SetGrounded(bool theValue)
	{
		isGrounded = theValue;
		if (isGrounded)
		{
			jumpSpeed = 0f;
			// skyTimer is read before Update resets it; a landing after more than 0.5 seconds
			// plays state 2 and restarts the 2 second jump wait.
			if (skyTimer > 0.5f)
			{
				jumpAnimeState = 2;
				k = 0f;
				lastJump = Time.time;
			}
		}
	}

	public virtual void FallDown()
	{
		// If still airborne, gravity builds speed again from zero on the next FixedUpdate.
		jumpSpeed = 0f;
	}

	public virtual void ControlRaft()
	{
		isControllingRaft = true;
		// Same facing sets walkDirection and relaDir true and opposite facing sets them false; a
		// perpendicular facing matches neither branch and leaves them as they were.
		if (faceDirection == raftCon.faceDirection)
		{
			((ArmController)bodyJump[2].GetComponent(typeof(ArmController))).SetDir(true);
			walkDirection = true;
			raftCon.relaDir = true;
		}
		else if (faceDirection == (raftCon.faceDirection + 2) % 4)
		{
			((ArmController)bodyJump[2].GetComponent(typeof(ArmController))).SetDir(false);
			walkDirection = false;
			raftCon.relaDir = false;
		}
		// Stored inputs are cleared so no walk, turn or jump carries over when control ends.
		walkValue = 0f;
		turnValue = 0;
		jumpValue = false;
		canControlRaft = true;
		isOnRaft = true;
		raftCon.onRaft = true;
		raftCon.underControl = true;
		// Restarts the animation only if it is not already running.
		if (jumpAnimeState != 3)
		{
			jumpAnimeState = 3;
			k = 0f;
		}
		raftTimer = 0f;
	}

	public virtual void LoseRaftControl()
	{
		isControllingRaft = false;
		// Facing is taken from the raft's current facing, which may have turned while steered:
		// raft 3 with relaDir false gives (3+2)%4 = 1.
		if (raftCon.relaDir) faceDirection = raftCon.faceDirection;
		else faceDirection = (raftCon.faceDirection + 2) % 4;
		raftCon.turnValue = 0;
		raftCon.underControl = false;
		if (jumpAnimeState != 3)
		{
			jumpAnimeState = 3;
			k = 0f;
		}
		raftTimer = 0f;
	}

	public virtual void OnRaft(GameObject theRaft)
	{
		raftCon = (RaftOutput)theRaft.GetComponent(typeof(RaftOutput));
		isOnRaft = true;
		raftCon.onRaft = true;
		// Parenting makes the player move with the raft.
		transform.parent = theRaft.transform;
	}

	public virtual void LeaveRaft(GameObject theRaft)
	{
		transform.parent = null;
		isOnRaft = false;
		raftCon.onRaft = false;
		canControlRaft = false;
		isControllingRaft = false;
	}

	public virtual void OnTriggerStay(Collider other)
	{
		// The area is matched by GameObject name.
		if (other.gameObject.name == "ControlArea") canControlRaft = true;
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "ControlArea")
		{
			// Sets the flags directly rather than through LoseRaftControl, so faceDirection, the
			// raft's underControl and the animation are left unchanged.
			canControlRaft = false;
			isControllingRaft = false;
		}
	}

	public virtual void SetYRot(float v)
	{
		// Update flips its sign whenever walkDirection changes.
		yRot = v;
	}
}
