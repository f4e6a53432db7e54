/*
 * Runs a forward-scrolling player: every frame it pushes the player and the master camera forward,
 * steers the player sideways toward a chosen lane, plays spinning lane-change jumps and runs a
 * bonus phase that lifts the player and both cameras up and back down. Update sets controlType
 * from PlayerStatus.isDie, reads drag and joystick input, checks the bonus triggers and then calls
 * SpeedControl. FixedUpdate calls Move, which turns hitTemp.x into a target x and integrates an
 * acceleration into the player's x. Input, jumps and bonus share hitTemp.x, tx, sx, velocity and
 * the jumping and bonusing flags, and they also exchange state through static fields of
 * PlayerStatus, SkillControl and GameplayManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VacuumShaders.CurvedWorld;
using JsonFx.Json;
using Ionic.Zlib;
public class PlayerControl : MonoBehaviour
{
	public static int isDragControl = 3;//0 = DragRail 1 = Control R 2 = Control L 3 = Control Both
	/// <summary>
	/// Multiplies forward speed; SpeedControl eases it back toward 1 whenever it is below 1.
	/// </summary>
	public static float speedFactor = 1f;
	private Transform hero, hero_rotate, heroPlayer, cam, shadow; 
	private Camera vrCam;
	private GameObject mCam;
	private GameObject glitterDrag, slider;
	public Transform slidetarget;
	public bool debug;
	public int control = 3, CurrentPilot, CurrentPet;
	private float finalSpeed, basicSpeed = 35f;
	/// <summary>
	/// -1 while alive and 99 once dead, rewritten each Update; values above 10 run Dying, and drag
	/// and Flick only act below 2.
	/// </summary>
	public static int controlType;
	private float statSpeed = 1f;
	private RaycastHit hit;
	private Ray ray;
	/// <summary>
	/// Only x is used: Move aims at hitTemp.x * 2.5 and Drag at hitTemp.x * 2 after clamping it to
	/// ±2.
	/// </summary>
	private Vector3 hitTemp;
	private Canvas canvas;
	private Transform rightJoy, leftJoy;
	private float dragY, dragX;
	private bool flip;
	private float preY;
	private bool isDragUp, activeInput;
	private int gestureDir;
	private int flickDir = 1;
	private bool isTap;
	private float isTapTime;
	private bool specialControl;
	private int frameCount;
	private bool flick;
	private float tapTime;
	private int flying;
	private Vector3 flyPos;
	/// <summary>
	/// Step of onFlick: 0 idle, 1 start roll, 2 rising, 3 falling.
	/// </summary>
	private int flickState = 0;	
	private bool dive;
	/// <summary>
	/// Step of onDive; -3 matches no branch, so it means idle.
	/// </summary>
	private int diveState = -3;	
	private float diveSpeed = 8f;
	private float moveDis;
	private Vector3 moveTarget;
	private bool mDown;
	private float handling = 2.5f;
	private float trueMoveDis;
	public Sprite spRed;
	public AnimationCurve jumpCurve, rotCurve;
	/// <summary>
	/// jumpTime is the length of the current jump in seconds; jTime is its progress, from 0 to 1,
	/// fed to jumpCurve.
	/// </summary>
	private float jumpTime, jTime;
	public bool jumping;
	private bool bonusing;
	private int bonusDir;
	private float bTime;
	private bool bBool;
	/// <summary>
	/// Sideways units per second during a jump; a jump from x = 0 to x = 4 lasts 4 / 6 ≈ 0.67 s.
	/// </summary>
	private float jumpSpeed = 6f;
	/// <summary>
	/// Spin multiplier of a jump, raised to 2 for jumps longer than 4 units.
	/// </summary>
	private float rotateR = 1f;
	public static bool bonus, bonusBGM;
	private float bonusTime;
	private GameObject headVR;
	public float maxTurnAccration = 30, maxTurnVelocity = 32.0f/3;
	/// <summary>
	/// tx is Move's target x, sx the x where the current move began, ax and velocity its lateral
	/// acceleration and speed, and xF the integrated x.
	/// </summary>
	private float tx, sx, ax, velocity, yF, xF, dir;
	public Transform head;
	private Transform vrHead;
	private bool clickVr;
	private float vrDiff;
	// Use this for initialization
	void Awake ()
	{
		// Runs in Awake, so the inspector values replace the statics before Start reads
		// isDragControl.
		if (debug) {
			isDragControl = control;
			GameData.CurrentPilot = CurrentPilot;
			GameData.CurrentPet = CurrentPet;		
			Debug.Log ("PLayerController Current Pet : " + GameData.CurrentPet);
		}
	}

	void Start ()
	{		
		controlType = -1;		
		// Every tag looked up here must exist in the scene, or the chained calls throw.
		vrCam = GameObject.FindWithTag ("vrCam").GetComponent<Camera> ();		
		mCam = GameObject.FindWithTag ("MainCamera");		
		// Only drag mode keeps the glitter trail and slider; the other modes hide them.
		if (isDragControl == 0) {
			glitterDrag = GameObject.FindWithTag ("UICam").transform.GetChild (3).gameObject;		
			slider = GameObject.FindWithTag ("Slider").transform.GetChild (1).gameObject;			
		} else {
			GameObject.FindWithTag ("UICam").transform.GetChild (3).gameObject.SetActive (false);		
			GameObject.FindWithTag ("Slider").transform.GetChild (1).gameObject.SetActive (false);
		}
		hero = transform.GetChild (0);
		hero_rotate = GameObject.FindWithTag ("RotatePlayer").transform;
		heroPlayer = GameObject.FindWithTag ("RotatePlayer").transform.GetChild (0);
		cam = GameObject.FindWithTag ("MasterCamera").transform;
		shadow = GameObject.FindWithTag ("Shadow").transform;
		// Only a first value; the next Update replaces it with -1 or 99.
		if (!GameplayManager.skipFly) {
			controlType = 2;
		} else {
			controlType = -1;
		}
		rightJoy = GameObject.FindWithTag ("Joy").transform.GetChild (1).transform;
		leftJoy = GameObject.FindWithTag ("JoyLeft").transform.GetChild (1).transform;
		rightJoy.parent.localPosition = new Vector3 (7.027778f, -4.15f, 0f);
		leftJoy.parent.localPosition = new Vector3 (-7.027778f, -4.15f, 0f);
		// Narrow screens such as 4:3 (aspect 1.333) pull the joysticks inward, halve their touch
		// zones and shrink drag radius and sprites.
		if (vrCam.aspect < 1.35f) {
			rightJoy.parent.localPosition = new Vector3 (5.25f, -4.45f, 0f);
			leftJoy.parent.localPosition = new Vector3 (-5.25f, -4.45f, 0f);
			rightJoy.parent.GetComponent<CNJoystick> ().TouchZoneSize /= 2;
			leftJoy.parent.GetComponent<CNJoystick> ().TouchZoneSize /= 2;
			leftJoy.parent.GetComponent<CNJoystick> ().DragRadius *= 0.675f;
			rightJoy.parent.GetComponent<CNJoystick> ().DragRadius *= 0.675f;
			leftJoy.localScale = new Vector3 (0.9f, 0.9f, 1f);
			rightJoy.localScale = new Vector3 (0.9f, 0.9f, 1f);
		}
		// Matches only an aspect of exactly 1.6, such as 16:10; it never overlaps the block above.
		if (vrCam.aspect == 1.6f) {
			rightJoy.parent.localPosition = new Vector3 (6.35f, -4.25f, 0f);
			leftJoy.parent.localPosition = new Vector3 (-6.35f, -4.25f, 0f);
			rightJoy.parent.GetComponent<CNJoystick> ().TouchZoneSize /= 1.5f;
			leftJoy.parent.GetComponent<CNJoystick> ().TouchZoneSize /= 1.5f;
			rightJoy.parent.GetComponent<CNJoystick> ().DragRadius *= 0.75f;
			leftJoy.parent.GetComponent<CNJoystick> ().DragRadius *= 0.75f;
		}
		// Pinning the first and last curve keys makes the jump start at full height factor 1 and
		// end at 0. The curve must have at least three keys; keys is a copy, so it is set back.
		Keyframe[] keys = jumpCurve.keys;
		keys [0].time = 0;
		keys [0].value = 1;
		keys [2].time = 1;
		keys [2].value = 0;
		jumpCurve.keys = keys;
		// Latches tx, sx and xF once before the first FixedUpdate.
		Move();
	}

	// Update is called once per frame
	void Update ()
	{
		if (!PlayerStatus.isDie) {
			controlType = -1;
		} else {
			controlType = 99;
		}
		// Wraps above 100000 so the counter stays small.
		frameCount++;
		if (frameCount % 10 == 0) {		
		}
		if (frameCount > 100000)
			frameCount = 0;
		if (isDragControl == 0) {
			// Ray from the VR camera through the pointer; only hits tagged RayTouch move the
			// slider.
			ray = vrCam.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit, 1000) && controlType < 2 && isDragControl == 0) {
				if (Input.GetMouseButtonDown (0)) {		
					glitterDrag.transform.GetChild (0).GetComponent<ParticleSystem> ().enableEmission = true;		
				}				
				if (Input.GetMouseButton (0)) {	
					if (hit.collider.tag == "RayTouch" && isDragControl == 0) {
						hitTemp.x = hit.point.x;
						glitterDrag.transform.localPosition = new Vector3 (hit.point.x * 5, -7, 12);
						// Maps the pointer x from 0..width to -2.6..2.6, then clamps it to ±1.4;
						// at three quarters of the width it gives 3.9 - 2.6 = 1.3.
						dragX = (Input.mousePosition.x / Screen.width * 5.2f) - 2.6f;
						if (dragX > 1.4f) {
							dragX = 1.4f;
						}
						if (dragX < -1.4f) {
							dragX = -1.4f;
						}
						// Maps y to -1.47..1.47 and keeps it within -1.226..-0.5; dragging above
						// -0.5 starts a PlayerFlip jump that rotates away from the side of half
						// the slidetarget x.
						dragY = (Input.mousePosition.y / Screen.height * 2.94f) - 1.47f;
						if (dragY > -0.5f) {
							dragY = -0.5f;
							if (dragX > slidetarget.position.x / 2) {
								PlayerFlip.rotateWay = -1;
							} else
								PlayerFlip.rotateWay = 1;
							PlayerFlip.jump = true;
						}
						if (dragY < -1.226f) {
							dragY = -1.226f;
						}
						slider.transform.localPosition = new Vector3 (dragX, dragY, slider.transform.localPosition.z);
					}
					if (slider.transform.localPosition.y > -0.8f) {
						isDragUp = true;
					}
				} 
				if (Input.GetMouseButtonUp (0)) {	
					glitterDrag.transform.GetChild (0).GetComponent<ParticleSystem> ().enableEmission = false;
					// The rest height -0.83 lies just under the -0.8 threshold, so a released
					// slider does not set isDragUp.
					slider.transform.localPosition = new Vector3 (slider.transform.localPosition.x, -0.83f, slider.transform.localPosition.z);
				}
			}
		}

		// A right stick pushed up-left while the left stick is idle triggers a dodge to x = -4
		// whenever the pet skill is ready, and spends it as Flick does. This check runs every
		// frame, apart from Flick.
		if ((rightJoy.localPosition.x < -0.2f && rightJoy.localPosition.y > 0.2f && leftJoy.localPosition.x < 0.2f && leftJoy.localPosition.y < 0.2f) && SkillControl.petCD <= 0) {
			SkillControl.petCD = SkillControl.basePetCD;
			// During the jump tx stays -4, because Move does not re-latch while jumping;
			// afterwards Move aims at -2 * 2.5 = -5. In bonus no jump runs, so Move heads for -5
			// at once.
			hitTemp.x = -2;
			tx = hitTemp.x * 2;
			sx = transform.position.x;		
			if(!bonusing)
			StartCoroutine (JumpTo (-4));
		}
		// Five bonus points outside worlds 10 and up start the bonus after the blast time plus 0.2
		// s; resetting bonusP makes it fire once.
		if (PlayerStatus.bonusP >= 5 && GameplayManager.selectWorld < 10) {
			PlayerStatus.bonusP = 0;
			StartCoroutine(waitBonus(PlayerStatus.blastTime+0.2f));
		}
		// bonusTime counts down in SpeedControl while bonusing is set.
		if (bonusTime <= 0f && bonusing && bonus) {
			EndBonus ();					
		}
		if (Input.GetKeyUp (KeyCode.D)) {
			EndBonus ();					
		}
		if (Input.GetKeyUp (KeyCode.S)) {
			StartBonus ();					
		}				
		SpeedControl ();
		// A dead player sinks and spins unless the level is already cleared.
		if (controlType > 10) {
			if (!GameOver.clear)
				Dying ();
		}
	}
	IEnumerator waitBonus(float time){
		yield return new WaitForSeconds(time);
		StartBonus();		
	}
	private void checkGesture ()
	{
		if (!specialControl && PlayerStatus.blastTime <= 0 && frameCount > 10) {
		}
	}

	private void onClick ()
	{		
		frameCount++;
		if (frameCount % 10 == 0) {		
		}
		if (frameCount > 100000)
			frameCount = 0;
		// The first mouse press or touch begin sets activeInput.
		if (Input.GetMouseButtonDown (0) || ((Input.touchCount > 0) && (Input.GetTouch (0).phase == TouchPhase.Began))) {
			if (!activeInput) {				
				activeInput = true;
			}
		}
	}

	private void onFlick ()
	{
		if (flickState == 1) {
			// The roll starts, and in the same call state 2 also moves the player, since the
			// checks follow one another.
			iTween.RotateAdd (gameObject, iTween.Hash ("amount", Vector3.forward * 360 * flickDir, "time", 0.7f, "easetype", iTween.EaseType.easeOutCubic));
			flickState = 2;
		}
		if (flickState == 2) {
			// Moves diagonally at 12 units per second until y passes 3, then comes back down the
			// same line.
			transform.position += new Vector3 (Time.deltaTime * 12 * flickDir, Time.deltaTime * 12, 0);
			if (transform.position.y > 3) {
				flickState = 3;
			}
		}
		if (flickState == 3) {
			transform.position += new Vector3 (Time.deltaTime * -12 * flickDir, Time.deltaTime * -12, 0);
			// Landing snaps y to 0, clears the rotation and hands control back.
			if (transform.position.y < 0) {
				transform.eulerAngles = Vector3.zero;
				transform.position = new Vector3 (transform.position.x, 0, transform.position.z);
				flickState = 0;
				specialControl = false;
			}
		}
	}

	private void onDive ()
	{	
		if (diveState == -2) {
			// Pitches up 60°, rises to 1.5, pitches down 90°, then sinks at diveSpeed to -8.5
			// (about 1.25 s at 8 units per second).
			iTween.RotateAdd (hero_rotate.gameObject, iTween.Hash ("amount", Vector3.right * -60, "time", 0.35f, "easetype", iTween.EaseType.linear));
			diveState = -1;
		}
		if (diveState == -1) {
			hero_rotate.localPosition += new Vector3 (0, Time.deltaTime * diveSpeed, 0);
			if (hero_rotate.localPosition.y > 1.5f) {
				diveState = 0;			
			}
		}
		if (diveState == 0) {
			iTween.RotateAdd (hero_rotate.gameObject, iTween.Hash ("amount", Vector3.right * 90, "time", 0.5f, "easetype", iTween.EaseType.linear));
			diveState = 1;
		}
		if (diveState == 1) {
			hero_rotate.localPosition -= new Vector3 (0, Time.deltaTime * diveSpeed, 0);
			if (hero_rotate.localPosition.y < -8.5f) {
				diveState = 2;
			}
		}
		if (diveState == 2) {
			// Makes the player invisible while it climbs back to 0, where the state returns to
			// idle.
			PlayerStatus.isInvis = true;
			diveState = 3;			
			iTween.RotateTo (hero_rotate.gameObject, iTween.Hash ("rotation", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.linear));
		}
		if (diveState == 3) {
			hero_rotate.localPosition += new Vector3 (0, Time.deltaTime * diveSpeed, 0);
			if (hero_rotate.localPosition.y > 0) {
				hero_rotate.eulerAngles = Vector3.zero;
				hero_rotate.localPosition = Vector3.zero;
				diveState = -3;
				specialControl = false;
			}
		}
	}

	void FixedUpdate ()
	{	

		if (!PlayerStatus.isDie) {
			// Move uses Time.deltaTime, which inside FixedUpdate is the fixed step.
			Move ();
		}
	}
	private void SpeedControl ()
	{
		if (!bonus) {
			// Player and master camera move forward by the same amount, so their gap holds;
			// worldspeed is read at selectWorld - 1, so selectWorld must be at least 1. While
			// bonus is set there is no forward motion.
			transform.Translate (Vector3.forward * Time.deltaTime * finalSpeed * PlayerStatus.speed * PlayerStatus.worldspeed [GameplayManager.selectWorld - 1] * speedFactor);		
			cam.Translate (Vector3.forward * Time.deltaTime * (finalSpeed) * PlayerStatus.speed * PlayerStatus.worldspeed [GameplayManager.selectWorld - 1] * speedFactor);
		}
		if (bonusing) {
			bonusTime -= Time.deltaTime;		
			if (bonusDir == 0) {
				// bonusDir chooses the ascent (0) or the descent (1).
				WhileNBous1 ();
			} else {
				WhileNBous2 ();					
			}
		}
		if (isDragControl == 0) {
			 Drag ();
		}
		shadow.position = new Vector3 (heroPlayer.position.x, shadow.position.y, shadow.position.z);
		if (!jumping) {
		} else {
			Jumping ();
		}		
		// Equals basicSpeed * statSpeed, which is 35 with statSpeed 1; it is set after the
		// translation, so the first frame moves at 0.
		finalSpeed = basicSpeed + ((basicSpeed*statSpeed) - basicSpeed);
		if(speedFactor < 1){
			// At 60 fps about 1.7% of the gap closes each frame, so 0.5 becomes about 0.508.
			speedFactor = Mathf.Lerp(speedFactor,1f,Time.deltaTime);
		}
	}
	private void Drag(){
		hitTemp.x = Mathf.Clamp(hitTemp.x,-2f,2f);
			// With x = 0 and hitTemp.x = 2 the target is 4, moveDis 8 and the tween time ((2 +
			// 8/3) / 2.5) * 1.2 = 2.24 s.
			moveDis = Mathf.Abs((hitTemp.x * 2) - transform.position.x);
			trueMoveDis = (hitTemp.x * 2) - transform.position.x;
			moveDis *= 2;
			moveTarget = new Vector3 (hitTemp.x * 2, transform.position.y, transform.position.z);
			// Banks -10° per unit still to go, limited to ±45°.
			hero_rotate.eulerAngles = new Vector3 (hero_rotate.eulerAngles.x, hero_rotate.eulerAngles.y, Mathf.Clamp (-trueMoveDis * 10, -45, 45));				
			iTween.MoveUpdate (gameObject, iTween.Hash ("position", moveTarget, "time", ((2 + moveDis / 3) / handling) * 1.2f));
	}
	void OnTriggerEnter (Collider obj)
	{
		if (obj.tag == "Obstacle") {
			// Obstacles are ignored while jumping; JumpTo also switches the collider off.
			if (!jumping) {
				PlayerStatus.isHit = true;
				if (obj.name == "Noxi") {
					PlayerStatus.isNoxi = true;
				}
			}
		}		
	}

	private void Dying ()
	{
		// Spins about z at 600° per second only while the x angle is below 60 or above 180, and
		// sinks 2 units per second in world space.
		if (hero.eulerAngles.x < 60 || hero.eulerAngles.x > 180) {
		    hero.Rotate (0f, 0f, Time.deltaTime * 600f);
		}
		hero.Translate (Vector3.down * Time.deltaTime * 2, Space.World);
	}

	public void Flick (string name)
	{
		// name must parse as an int lane value such as "-2" or "2"; input counts only in joystick
		// modes 1 and 3 and never during a jump.
		if (controlType < 2 && !jumping) {	
			if (isDragControl == 1 || isDragControl == 3) {		
				// Right stick up-left with the left stick idle jumps to name * 2 if the pet skill
				// is ready, then starts its cooldown.
				if (name != "2" && rightJoy.localPosition.x < -0.2f && rightJoy.localPosition.y > 0.2f && leftJoy.localPosition.x < 0.2f && leftJoy.localPosition.y < 0.2f) {
					if (SkillControl.petCD <= 0) {
						SkillControl.petCD = SkillControl.basePetCD;			
						hitTemp.x = int.Parse (name);
						tx = hitTemp.x * 2;
						sx = transform.position.x;
						if(!bonusing)		
						StartCoroutine (JumpTo (int.Parse (name) * 2));
					}
				} else if (name != "-2" && leftJoy.localPosition.x > 0.2f && leftJoy.localPosition.y > 0.2f && rightJoy.localPosition.x > -0.2f && rightJoy.localPosition.y < 0.2f) {
					if (SkillControl.petCD <= 0) {
						SkillControl.petCD = SkillControl.basePetCD;			
						hitTemp.x = int.Parse (name);
						tx = hitTemp.x * 2;
						sx = transform.position.x;
						if(!bonusing)
						StartCoroutine (JumpTo (int.Parse (name) * 2));
					}
				} else if (name == "-2" && leftJoy.localPosition.x > 0.35f && leftJoy.localPosition.y > 0.35f) {
				} else if (name == "2" && rightJoy.localPosition.x < -0.35f && rightJoy.localPosition.y > 0.35f) {
				} else {
					// Other input just sets the lane, so Move steers there smoothly without a
					// jump.
					hitTemp.x = int.Parse (name);
				}
				rightJoy.GetComponent<SpriteRenderer> ().sprite = spRed;
				leftJoy.GetComponent<SpriteRenderer> ().sprite = spRed;
			}
		}
	}

	IEnumerator JumpTo (float posX)
	{
		// The duration scales with the distance: from x = 1 to x = -4 it is 5 / 6 ≈ 0.83 s with
		// rotateR 2.
		jumpTime = Mathf.Abs (transform.position.x - posX) / jumpSpeed;
		jumping = true;
		if (Mathf.Abs (transform.position.x - posX) > 4) {
			rotateR = 2;
		}
		// The collider stays off for the whole jump and comes back after the landing state is
		// reset.
		GetComponent<Collider> ().enabled = false;
		AudioManager.SFXp.Play ();
		yield return new WaitForSeconds (jumpTime);
		jumping = false;
		jTime = 0;
		rotateR = 1;
		hero_rotate.eulerAngles = Vector3.zero;
		if(bonusing){
			// In bonus the hero keeps its raised -30° pitch.
			hero_rotate.eulerAngles = new Vector3(-30,0,0);
		}
		PlayerStatus.ActiveInvis (true);
		GetComponent<Collider> ().enabled = true;
		// Zeroing velocity and re-reading sx makes Move start a fresh move from the landing x.
		velocity = 0;
		sx = transform.position.x;
	}


	private void Jumping ()
	{
		// Adds deltaTime / jumpTime so jTime reaches 1 as the jump ends.
		jTime += Time.deltaTime / jumpTime;
		if (isDragControl == 1) {
			// Height is set only in mode 1; the curve is scaled by jumpTime / 0.55, so longer
			// jumps go higher.
			transform.position = new Vector3 (transform.position.x, SceneControl.upPos + jumpCurve.Evaluate (jTime) * (jumpTime / 0.55f), transform.position.z);
		}				
		// One spin of rotateR turns spread over the whole jump, plus another packed into its first
		// 66%, gives 720° × rotateR in total.
		hero_rotate.Rotate (new Vector3 (0f, 0f, rotateR * 360 * Time.deltaTime / jumpTime));
		if (jTime < 0.66f) {			
			hero_rotate.Rotate (new Vector3 (0f, 0f, rotateR * 360 * Time.deltaTime / (jumpTime * 0.66f)));
		}
	}

	private void StartBonus ()
	{
		// bonusing stays false until sBonus sets it 1.1 s later; bonusDir 0 makes SpeedControl run
		// the ascent then.
		bonusing = false;
		bonusDir = 0;
		bTime = 0;
		bBool = false;					
		bonusBGM = true;
		headVR = GameObject.Find ("CardboardMain");			
		AudioManager.changeBGM ();	
		SkyBonusControl.ChangeSky (false);	
		GameObject.FindWithTag ("MasterCamera").transform.GetChild (6).gameObject.SetActive (true);		
		GameObject.FindWithTag ("Player").transform.GetChild (5).gameObject.SetActive (true);	
		GameObject.FindWithTag ("Player").transform.GetChild (5).GetComponent<ParticleSystem> ().enableEmission = true;	
		// Collider and effects are raised 25 units to follow the lifted hero.
		GetComponent<BoxCollider> ().center = new Vector3 (0, 25.55f, 0);
		GameObject.FindWithTag ("FXPlayer").transform.localPosition = new Vector3 (0, 25, 0);	
		StartCoroutine (sBonus (1.1f));
	}

	private void WhileNBous1 ()
	{
		if (!bBool) {
			// bTime runs from 0 to 1 over one second: the hero rises to 25 and pitches -30°, the
			// main camera moves to (0, 23, -5), and the VR camera rises from 4 to 23 while turning
			// from 23° to -30°.
			if (bTime < 1.0f) {
				bTime += (Time.deltaTime / 1);
				hero_rotate.transform.localPosition = new Vector3 (0, Mathf.Lerp (0, 25, bTime), 0);				
				hero_rotate.transform.eulerAngles = new Vector3 (Mathf.Lerp (0, -30, bTime), 0, 0);
				mCam.transform.localPosition = new Vector3 (0, Mathf.Lerp (0, 23, bTime), Mathf.Lerp (0, -5, bTime));
				mCam.transform.localEulerAngles = new Vector3 (Mathf.Lerp (0, -30, bTime), 0, 0);
				vrCam.transform.localPosition = new Vector3 (0, Mathf.Lerp (4, 23, bTime), -5);
				vrCam.transform.eulerAngles = new Vector3 (Mathf.Lerp (23, -30, bTime), 0, 0);
			} else {
				bBool = true;		
				GameObject.FindWithTag ("RotatePlayer").transform.GetChild (1).gameObject.SetActive (true);	
				GameObject.FindWithTag ("Player").transform.GetChild (5).GetComponent<ParticleSystem> ().enableEmission = false;	
				// Leaves bonusDir at 1, so after EndBonus resets bBool the descent runs.
				bonusDir = 1;
			}
		}
	}

	private void WhileNBous2 ()
	{
		if (!bBool) {
			if (bTime < 1.0f) {
				bTime += (Time.deltaTime / 1);
				// The same one-second blend in reverse, bringing hero and cameras back to their
				// ground poses.
				hero_rotate.transform.localPosition = new Vector3 (0, Mathf.Lerp (25, 0, bTime), 0);				
				hero_rotate.transform.eulerAngles = new Vector3 (Mathf.Lerp (-30, 0, bTime), 0, 0);
				mCam.transform.localPosition = new Vector3 (0, Mathf.Lerp (23, 0, bTime), Mathf.Lerp (-5, 0, bTime));
				mCam.transform.localEulerAngles = new Vector3 (Mathf.Lerp (-30, 0, bTime), 0, 0);
				vrCam.transform.localPosition = new Vector3 (0, Mathf.Lerp (23, 4, bTime), -5);
				vrCam.transform.eulerAngles = new Vector3 (Mathf.Lerp (-30, 23, bTime), 0, 0);
			} else {
				bBool = true;	
				GameObject.FindWithTag ("Player").transform.GetChild (5).GetComponent<ParticleSystem> ().enableEmission = false;	
				bonusDir = 0;
			}
		}
	}

	IEnumerator sBonus (float time)
	{
		yield return new WaitForSeconds (time);
		if (!bonusing) {
			bonusing = true;			
		}		
		bonus = true;
		// Lasts 20 s plus 2 per level of the pilot's skill at index 2; base 1 plus level 3 gives
		// 28 s.
		bonusTime = 20 + 2 * (UserData.pilotdata [GameData.CurrentPilot].m_baselevelskill [2] + UserData.pilotdata [GameData.CurrentPilot].m_levelskill [2]);		
		PlayerStatus.bonus = true;	
		PlayerStatus.bonusTime = bonusTime;	
	}

	IEnumerator sBonus1 (float time)
	{
		yield return new WaitForSeconds (time);				
		// Runs 2.6 s after EndBonus, after the one-second descent, and stops further bonus
		// updates.
		bonusing = false;
		GetComponent<Collider> ().enabled = true;
		if(!GameObject.FindWithTag ("Player").transform.GetChild (5).GetComponent<ParticleSystem> ().enableEmission){
		GameObject.FindWithTag ("Player").transform.GetChild (5).gameObject.SetActive (false);
		}
	}

	private void EndBonus ()
	{		
		// The collider stays off through the descent until sBonus1 turns it back on.
		GetComponent<Collider> ().enabled = false;
		bBool = false;
		bTime = 0;		
		bonusBGM = false;
		// Clearing bonus restarts forward motion in SpeedControl.
		bonus = false;
		AudioManager.changeBGM ();		
		SkyBonusControl.ChangeSky (true);		
		GameObject.FindWithTag ("RotatePlayer").transform.GetChild (1).gameObject.SetActive (false);					
		GameObject.FindWithTag ("MasterCamera").transform.GetChild (6).gameObject.SetActive (false);		
		GameObject.FindWithTag ("Player").transform.GetChild (5).GetComponent<ParticleSystem> ().enableEmission = false;	
		GetComponent<BoxCollider> ().center = new Vector3 (0, 0.55f, 0);
		GameObject.FindWithTag ("FXPlayer").transform.localPosition = new Vector3 (0, 0, 0);	
		StartCoroutine (sBonus1 (2.6f));
	}

	IEnumerator waitReFlip ()
	{
		yield return new WaitForSeconds (1f);
		flip = false;
	}

	void Move ()
	{
		// Pet stat at index 2 minus 50; a stat of 80 gives 30 units/s² of turn acceleration.
		maxTurnAccration = UserData.petdata [GameData.CurrentPet].m_status [2] - 50;
		// The target is re-read only outside a jump, so hitTemp.x = 1 aims at x = 2.5 and records
		// the start x.
		if (tx != hitTemp.x * 2.5f && !jumping) {
			tx = hitTemp.x * 2.5f;
			sx = transform.position.x;
		}
		// Skipped while both target and position are at 0.
		if ((tx != 0) || (transform.position.x != 0)) {
			float c = tx - transform.position.x;
			// True once less than half of the distance from sx is left.
			bool speed_mode_1 = ((tx - transform.position.x) / (tx - sx)) < 0.5;

			if (c != 0) {
				if (!speed_mode_1) {
					// First half: constant acceleration toward the target.
					ax = c / Mathf.Abs (c) * maxTurnAccration;
					velocity += ax * Time.deltaTime;
					if (velocity != 0) {
						velocity = (velocity / Mathf.Abs (velocity)) * Mathf.Abs (velocity);
					}
				} else {
					// Second half: the deceleration v² / (2d) that brings velocity to zero exactly
					// at the target.
					ax = - (velocity * velocity) / 2 / c;
					velocity += ax * Time.deltaTime;
					if (velocity != 0) {
						velocity = (velocity / Mathf.Abs (velocity)) * Mathf.Abs (velocity);
					}
				}
			}
			// Lateral speed is held within ±7.
			if (velocity < -7f) {
				velocity = -7f;
			} else if (velocity > 7f) {
				velocity = 7f;
			}

			xF += velocity * Time.deltaTime;
			if (float.IsNaN (xF)) {
				xF = transform.position.x;
			}
			// The integrated x is held within ±5.
			if (xF > 5) {
				xF = 5;
			}
			if (xF < -5) {
				xF = -5;
			}
			// Only joystick modes apply the x; the roll is -2° per unit of velocity, up to ±14°.
			if (isDragControl == 1 || isDragControl == 3) {
				transform.position = new Vector3 (xF, transform.position.y, transform.position.z);
				if (!jumping && !float.IsNaN (velocity))
					hero_rotate.eulerAngles = new Vector3 (hero_rotate.eulerAngles.x, hero_rotate.eulerAngles.y, -velocity * 2);
			} else if (!jumping && !float.IsNaN (velocity)) {
			}
			// Resyncing xF to the real x lets jumps and tweens move the player without Move
			// fighting them.
			xF = transform.position.x;
		}
	}

	public void Bonus (int exit)
	{
		// 0 starts the bonus; any other value ends it.
		if (exit == 0) {
			StartBonus ();
		} else {
			EndBonus ();
		}
	}
}
