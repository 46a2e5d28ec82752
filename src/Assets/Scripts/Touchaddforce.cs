/*
 * Turns two on-screen thumb sticks into tank control: a touch on the left half of the screen
 * drives and steers the hull, and a touch on the right half aims the turret and fires when it is
 * lifted. Update matches each touch index to a stick through whoisthefirst and keeps origin and
 * current positions for both sticks. The stick offsets then set the turret angles and the hull
 * heading, and leave a drive vector in touchMoveVector for FixedUpdate to push the parent
 * rigidbody. Shots are spawned locally by OpenFire and repeated on other peers through the
 * RpcOpenFire RPC.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Touchaddforce : MonoBehaviour {
	public PlayerProperty playerproperty;
	public PlayerTankSound playerTankSound;
	public RayTouchSkillButton rayTouchSkillButton;
	public RotateShootSkill rotateShoot;

	/// <summary>
	/// Screen-width factor set in Start. It is both the dead zone for the aim stick, compared
	/// against a squared pixel distance, and a multiplier on turret turn speed, so narrower screens
	/// turn faster per pixel.
	/// </summary>
	public float screenSize;

	/// <summary>
	/// Stick positions in screen pixels. The origin is where the touch began and the move value is
	/// where the finger is now. A released stick has both set to Vector2.zero.
	/// </summary>
	public Vector2 L_origin_position;
	public Vector2 L_move_position;
	public Vector2 R_origin_position;
	public Vector2 R_move_position;
	/// <summary>
	/// Left-stick drive vector, origin minus current finger position, in pixels. It is zeroed
	/// whenever the left stick is released or is_largen is set, which stops the drive force.
	/// </summary>
	public Vector2 touchMoveVector;

	public GameObject tankturret;
	public GameObject tankturret_updown;
	public Camera cam;
	public GameObject playerCollider;

	public GameObject bullet;
	public GameObject grenade;
	public GameObject whiteSmoke;

	public GameObject fireEffect;
	public Transform fireEffectPoint;
	public Transform rotateFireEffectPoint;

	public GameObject gun;
	public Transform firepoint;
	public Transform rotateFirePoint;

	/// <summary>
	/// Speed cap read by FixedUpdate as a squared speed: force is only added while
	/// velocity.sqrMagnitude is below it, so 25 caps the speed at 5.
	/// </summary>
	public int tankspd;

	public bool is_speedup = false;
	public bool is_largen = false;
	public bool is_rotateShoot = false;
	public bool is_minify = false;
	/// <summary>
	/// When set, the next right-stick release that passes the one-second cooldown clears this flag
	/// instead of firing.
	/// </summary>
	public bool is_ClickButton = false;

	/// <summary>
	/// Pitch kept as a separate value so it can be clamped before being written to the pitch part
	/// and the gun.
	/// </summary>
	public Vector3 turretX;

	/// <summary>
	/// Time.time of the last shot. Releasing the aim stick only fires once more than one second has
	/// passed since then.
	/// </summary>
	public float firetime;
	public float playerPrefs_TurretRotationSpeed = 1f;

	public Vector2 rotatespeed;

	public GameObject l_Handle;
	public GameObject l_HandlePoint;
	public GameObject r_Handle;
	public GameObject r_HandlePoint;

	/// <summary>
	/// World positions for the stick base (lh, rh) and the moving knob (lhp, rhp). Each is found at
	/// depth 0.8 in front of Camera.main.
	/// </summary>
	private Vector3 lh;
	private Vector3 lhp;
	private Vector3 rh;
	private Vector3 rhp;
	
	/// <summary>
	/// Ids stored in whoisthefirst: L (0) when the left stick owns touch index 0, R (1) when the
	/// right stick does.
	/// </summary>
	private int L;
	private int R;
	
	/// <summary>
	/// 1 while that stick is held and 0 otherwise. The per-frame stick work after the touch loop
	/// only runs while the flag is 1.
	/// </summary>
	private int pressingL;
	private int pressingR;

	/// <summary>
	/// Which stick owns touch index 0. The value 9 means no stick owns it; it is set at release
	/// time and by CheckTouchCount once no touches remain.
	/// </summary>
	private int whoisthefirst;
        		
	public void Awake (){
		// Done in Awake, so the saved turret rotation speed is in place before any Update uses it.
		playerPrefs_TurretRotationSpeed = Player_Information.GetTurretRotationSpeed();
	}

	public void Start (){
		// Sets the centre of mass of the parent body, which holds the rigidbody that FixedUpdate
		// pushes.
		transform.parent.rigidbody.centerOfMass = new Vector3(0, 0.2f, 0);

		// For example, a 1024-pixel-wide screen gives 0.01 and a 2048-pixel one gives 0.005.
		screenSize = 1024f / Screen.width * 0.01f;

		// Seeds the pitch from the pitch part's current local angle, which Unity reports in the
		// range 0 to 360.
		turretX = tankturret_updown.transform.localEulerAngles;
		
		L = 0;
		R = 1;

		pressingL = 0;
		pressingR = 0;
		whoisthefirst = 9;
	}

	public void Update (){
		// Each touch is handled by its phase. Positions are always read from Input.touches[0] or
		// [1], and whoisthefirst decides which of the two belongs to which stick.
		for (int i = 0; i < Input.touchCount; ++i) {

			///Press
			if (Input.touches[i].phase == TouchPhase.Began) {
				
				// Left half of the screen: start the drive stick.
				if(Input.touches[i].position.x < Screen.width / 2){
					pressingL = 1;
					
					if(Input.touchCount == 1)
						whoisthefirst = L;
					// With two touches, whichever half touch 0 lies on decides which stick owns
					// index 0.
					if(Input.touchCount == 2){
						if(Input.touches[0].position.x < Screen.width *0.5f)
							whoisthefirst = L;
						else if(Input.touches[0].position.x > Screen.width * 0.5f)
							whoisthefirst = R;
					}
					
					// The left stick owns index 0, so its base and knob go under that touch and
					// the handle sprites are shown.
					if(whoisthefirst == L){
						L_origin_position = Input.touches[0].position;
						L_move_position = Input.touches[0].position;

						lh = Camera.main.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, 0.8f));
						l_Handle.transform.position = lh;
						l_Handle.renderer.enabled = true;
						l_HandlePoint.renderer.enabled = true;
					}
					// The right stick owns index 0, so the new left touch is index 1.
					if(whoisthefirst == R && Input.touchCount == 2){
						L_origin_position = Input.touches[1].position;
						L_move_position = Input.touches[1].position;

						lh = Camera.main.ScreenToWorldPoint(new Vector3(Input.touches[1].position.x, Input.touches[1].position.y, 0.8f));
						l_Handle.transform.position = lh;
						l_Handle.renderer.enabled = true;
						l_HandlePoint.renderer.enabled = true;
					}
				}
				
				// Right half of the screen: the same steps for the aim stick, with the indexes
				// swapped.
				if(Input.touches[i].position.x > Screen.width / 2){
					pressingR = 1;
					
					if(Input.touchCount == 1)
						whoisthefirst = R;
					if(Input.touchCount == 2){
						if(Input.touches[0].position.x < Screen.width *0.5f)
							whoisthefirst = L;
						else if(Input.touches[0].position.x > Screen.width * 0.5f)
							whoisthefirst = R;
					}
					
					if(whoisthefirst == R){
						R_origin_position = Input.touches[0].position;
						R_move_position = Input.touches[0].position;

						rh = Camera.main.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, 0.8f));
						r_Handle.transform.position = rh;
						r_Handle.renderer.enabled = true;
						r_HandlePoint.renderer.enabled = true;
					}
					
					if(whoisthefirst == L && Input.touchCount == 2){
						R_origin_position = Input.touches[1].position;
						R_move_position = Input.touches[1].position;
						
						rh = Camera.main.ScreenToWorldPoint(new Vector3(Input.touches[1].position.x, Input.touches[1].position.y, 0.8f));
						r_Handle.transform.position = rh;
						r_Handle.renderer.enabled = true;
						r_HandlePoint.renderer.enabled = true;
					}
				}
			}

			//Moved
			if (Input.touches[i].phase == TouchPhase.Moved) {
				
				// With one touch, touch 0 updates whichever stick is held, whichever id
				// whoisthefirst holds.
				if(whoisthefirst == L && Input.touchCount == 1){
					if(pressingR == 1)
						R_move_position = Input.touches[0].position;
					if(pressingL == 1)
						L_move_position = Input.touches[0].position;
				}
				if(whoisthefirst == R && Input.touchCount == 1){
					if(pressingR == 1)
						R_move_position = Input.touches[0].position;
					if(pressingL == 1)
						L_move_position = Input.touches[0].position;
				}
				
				// With two touches, index 0 goes to the stick named by whoisthefirst and index 1
				// goes to the other stick.
				if(whoisthefirst == L && Input.touchCount == 2){
					R_move_position = Input.touches[1].position;
					L_move_position = Input.touches[0].position;
				}
				if(whoisthefirst == R && Input.touchCount == 2){
					R_move_position = Input.touches[0].position;
					L_move_position = Input.touches[1].position;
				}

			}

			///Ended

			if (Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled) {
				
				// Release with one touch left and the left stick first. If the left flag is set it
				// is cleared; otherwise the right stick is the one being released and may fire.
				if(whoisthefirst == L && Input.touchCount == 1){	
					if(pressingL == 1)
						pressingL = 0;
					else{
						pressingR = 0;

						R_origin_position = Vector2.zero;
						R_move_position = Vector2.zero;
						
						r_HandlePoint.transform.localPosition = Vector3.zero;
						r_Handle.renderer.enabled = false;
						r_HandlePoint.renderer.enabled = false;
						
						// The shot is gated by the one-second cooldown and by the player not being
						// in the DESTROY or RENASCENCE state.
						if(Time.time - firetime > 1 && playerproperty.STATE != playerproperty.DESTROY && playerproperty.STATE != playerproperty.RENASCENCE){
							if(!is_ClickButton){
								// In rotate-shoot mode, a shot needs rotateShoot to be assigned.
								// It fires without OpenFireSound and then hands over to
								// RotateShoot.
								if(is_rotateShoot){
									if(rotateShoot != null){
										firetime = Time.time;
										OpenFire();
										rotateShoot.RotateShoot();
									}
								}
								else{
									firetime = Time.time;
									playerTankSound.OpenFireSound();
									OpenFire();
								}
							}
							else if(is_ClickButton)
								is_ClickButton = false;
						}
					}
					
					if(i == 0){
						L_origin_position = Vector2.zero;
						L_move_position = Vector2.zero;

						playerTankSound.StopMoveSound();
						
						l_HandlePoint.transform.localPosition = Vector3.zero;
						l_Handle.renderer.enabled = false;
						l_HandlePoint.renderer.enabled = false;
						
						touchMoveVector = Vector2.zero;
					}
					else{
						pressingR = 0;

						R_origin_position = Vector2.zero;
						R_move_position = Vector2.zero;
						
						r_HandlePoint.transform.localPosition = Vector3.zero;
						r_Handle.renderer.enabled = false;
						r_HandlePoint.renderer.enabled = false;
						
						if(Time.time - firetime > 1 && playerproperty.STATE != playerproperty.DESTROY && playerproperty.STATE != playerproperty.RENASCENCE){
							if(!is_ClickButton){
								if(is_rotateShoot){
									if(rotateShoot != null){
										firetime = Time.time;
										OpenFire();
										rotateShoot.RotateShoot();
									}
								}
								else{
									firetime = Time.time;
									playerTankSound.OpenFireSound();
									OpenFire();
								}
							}
							else if(is_ClickButton)
								is_ClickButton = false;
						}
					}
					// With one touch, the release ends the whole gesture, so stick ownership is
					// reset.
					whoisthefirst = 9;
				}
				// The same release logic mirrored for the case where the right stick owns index 0.
				if(whoisthefirst == R && (Input.touchCount == 1)){
					if(pressingR == 1)
						pressingR = 0;
					else{
						pressingL = 0;

						L_origin_position = Vector2.zero;
						L_move_position = Vector2.zero;
						
						playerTankSound.StopMoveSound();
						
						l_HandlePoint.transform.localPosition = Vector3.zero;
						l_Handle.renderer.enabled = false;
						l_HandlePoint.renderer.enabled = false;
						
						touchMoveVector = Vector2.zero;
					}
					if(i == 0){
						R_origin_position = Vector2.zero;
						R_move_position = Vector2.zero;
						
						r_HandlePoint.transform.localPosition = Vector3.zero;
						r_Handle.renderer.enabled = false;
						r_HandlePoint.renderer.enabled = false;
						
						if(Time.time - firetime > 1 && playerproperty.STATE != playerproperty.DESTROY && playerproperty.STATE != playerproperty.RENASCENCE){
							if(!is_ClickButton){
								if(is_rotateShoot){
									if(rotateShoot != null){
										firetime = Time.time;
										OpenFire();
										rotateShoot.RotateShoot();
									}
								}
								else{
									firetime = Time.time;
									playerTankSound.OpenFireSound();
									OpenFire();
								}
							}
							else if(is_ClickButton)
								is_ClickButton = false;
						}
					}
					else{
						L_origin_position = Vector2.zero;
						L_move_position = Vector2.zero;

						playerTankSound.StopMoveSound();
						
						l_HandlePoint.transform.localPosition = Vector3.zero;
						l_Handle.renderer.enabled = false;
						l_HandlePoint.renderer.enabled = false;
						
						touchMoveVector = Vector2.zero;
					}
					whoisthefirst = 9;
				}
				
				// With two touches, the ending index clears the flag of the stick it belongs to.
				// The reset below then clears that stick's positions and sprites, and releasing
				// the aim stick can fire.
				if(whoisthefirst == L && Input.touchCount == 2){
					if(i == 0)
						pressingL = 0;
					if(i == 1)
						pressingR = 0;
				}
				if(whoisthefirst == R && Input.touchCount == 2){
					if(i == 0)
						pressingR = 0;
					if(i == 1)
						pressingL = 0;
				}
				
				if(whoisthefirst == L && Input.touchCount == 2){
					if(i == 0){
						L_origin_position = Vector2.zero;
						L_move_position = Vector2.zero;

						playerTankSound.StopMoveSound();
						
						l_HandlePoint.transform.localPosition = Vector3.zero;
						l_Handle.renderer.enabled = false;
						l_HandlePoint.renderer.enabled = false;
						
						touchMoveVector = Vector2.zero;
					}
						
					if(i == 1){
						R_origin_position = Vector2.zero;
						R_move_position = Vector2.zero;
						
						r_HandlePoint.transform.localPosition = Vector3.zero;
						r_Handle.renderer.enabled = false;
						r_HandlePoint.renderer.enabled = false;
						
						if(Time.time - firetime > 1 && playerproperty.STATE != playerproperty.DESTROY && playerproperty.STATE != playerproperty.RENASCENCE){
							if(!is_ClickButton){
								if(is_rotateShoot){
									if(rotateShoot != null){
										firetime = Time.time;
										OpenFire();
										rotateShoot.RotateShoot();
									}
								}							
								else{
									firetime = Time.time;
									playerTankSound.OpenFireSound();
									OpenFire();
								}
							}
							else if(is_ClickButton)
								is_ClickButton = false;
						}
					}
				}
				if(whoisthefirst == R && Input.touchCount == 2){
					if(i == 0){
						R_origin_position = Vector2.zero;
						R_move_position = Vector2.zero;
						
						r_HandlePoint.transform.localPosition = Vector3.zero;
						r_Handle.renderer.enabled = false;
						r_HandlePoint.renderer.enabled = false;
						
						if(Time.time - firetime > 1 && playerproperty.STATE != playerproperty.DESTROY && playerproperty.STATE != playerproperty.RENASCENCE){
							if(!is_ClickButton){
								if(is_rotateShoot){
									if(rotateShoot != null){
										firetime = Time.time;
										OpenFire();
										rotateShoot.RotateShoot();
									}
								}
								else{
									firetime = Time.time;
									playerTankSound.OpenFireSound();
									OpenFire();
								}
							}
							else if(is_ClickButton)
								is_ClickButton = false;
						}

					}
					
					if(i == 1){
						L_origin_position = Vector2.zero;
						L_move_position = Vector2.zero;

						playerTankSound.StopMoveSound();
						
						l_HandlePoint.transform.localPosition = Vector3.zero;
						l_Handle.renderer.enabled = false;
						l_HandlePoint.renderer.enabled = false;
						
						touchMoveVector = Vector2.zero;
					}
				}

				// Waits one frame and then clears whoisthefirst if no touches remain, covering
				// releases that the branches above do not reset.
				StartCoroutine(CheckTouchCount());
			}
		}
			
			// Drive stick, run every frame while it is held. The move sound is started on each of
			// those frames.
			if(pressingL == 1){
				playerTankSound.StartMoveSound();
				
				// The knob follows the finger but is held within 50 pixels of the base, since 2500
				// is 50 squared. Farther out it sits 50 pixels along the drag direction.
				if(new Vector3(L_move_position.x - L_origin_position.x, L_move_position.y - L_origin_position.y, 0).sqrMagnitude < 2500)
					lhp = Camera.main.ScreenToWorldPoint(new Vector3(L_move_position.x, L_move_position.y, 0.8f));
				else
					lhp = Camera.main.ScreenToWorldPoint(new Vector3(L_origin_position.x, L_origin_position.y, 0.8f) + Vector3.Normalize(new Vector3(L_move_position.x - L_origin_position.x, L_move_position.y - L_origin_position.y, 0)) * 50);
				
				l_HandlePoint.transform.position = lhp;
				
				// Drags of one pixel or less (squared distance of 1 or less) leave speed and
				// heading unchanged.
				if((L_origin_position - L_move_position).sqrMagnitude > 1){
					// States 0 and 1 give full and half speed unless a speed-up is active, which
					// keeps the current tankspd. States 2 to 4 stop the tank, and any other state
					// leaves tankspd as it was.
					switch(playerproperty.STATE){
					case 0:
						if(!is_speedup)
							tankspd = playerproperty.spd;
						break;					
					case 1:
						if(!is_speedup)
							tankspd = playerproperty.spd / 2;;
						break;
					
					case 2:
						tankspd = 0;
						break;
					case 3:
						tankspd = 0;
						break;
					case 4:
						tankspd = 0;
						break;					
					
					}
					if(!is_largen){
						// The heading is turned a fraction of the way each frame (deltaTime times
						// 5) toward this vector, mapped into turret space as (x, 0, y).
						// FixedUpdate pushes along its negation, which is the drag direction.
						touchMoveVector = L_origin_position - L_move_position;
						transform.forward = Vector3.Lerp(transform.forward,tankturret.transform.TransformDirection(new Vector3(touchMoveVector.x*1, 0, touchMoveVector.y*1)), Time.deltaTime * 5);
						
						// Clears pitch and roll so the heading change only yaws the tank.
						Vector3 noPitchAngles;
						noPitchAngles = transform.localEulerAngles;
						noPitchAngles.x = 0;
						transform.localEulerAngles = noPitchAngles;
						
						Vector3 noRollAngles;
						noRollAngles = transform.localEulerAngles;
						noRollAngles.z = 0;
						transform.localEulerAngles = noRollAngles;
					}
					else
						touchMoveVector = Vector2.zero;
				}
			}
			
			// Aim stick, with the same 50-pixel knob limit as the drive stick.
			if(pressingR == 1){
				if(new Vector3(R_move_position.x - R_origin_position.x, R_move_position.y - R_origin_position.y, 0).sqrMagnitude < 2500)
				rhp = Camera.main.ScreenToWorldPoint(new Vector3(R_move_position.x, R_move_position.y, 0.8f));
				else
					rhp = Camera.main.ScreenToWorldPoint(new Vector3(R_origin_position.x, R_origin_position.y, 0.8f) + Vector3.Normalize(new Vector3(R_move_position.x - R_origin_position.x, R_move_position.y - R_origin_position.y, 0)) * 50);
				r_HandlePoint.transform.position = rhp;
				
				// Drags whose squared length is no more than screenSize are ignored as a dead
				// zone.
				if((R_move_position - R_origin_position).sqrMagnitude > screenSize){
					rotatespeed = R_move_position - R_origin_position;
					
					// Short drags use a gain of 0.5 and longer ones 0.85. With screenSize 0.01 the
					// switch comes at a squared length of 3000, about 55 pixels.
					if((R_move_position - R_origin_position).sqrMagnitude < screenSize * 300000){
						// Yaw per frame comes from the horizontal drag. For a 40-pixel drag with
						// screenSize 0.01, gain 0.5, speed setting 1 and deltaTime 0.02, that is
						// 40 × 0.01 × 0.5 × 0.02 × 40 = 0.16 degrees.
						tankturret.transform.Rotate (0, rotatespeed.x * screenSize * 0.5f * playerPrefs_TurretRotationSpeed * Time.deltaTime * 40, 0);
						turretX.x = turretX.x - (rotatespeed.y * screenSize * 0.5f * playerPrefs_TurretRotationSpeed * Time.deltaTime * 40);						
						// Dragging up lowers turretX.x. The pitch is clamped to the range -40 to
						// 24.4 before being written to both the pitch part and the gun.
						turretX.x = Mathf.Clamp(turretX.x, -40, 24.4f);
						tankturret_updown.transform.localEulerAngles = turretX;
						gun.transform.localEulerAngles = turretX;
					}
					else{
						tankturret.transform.Rotate (0, rotatespeed.x * screenSize * 0.85f * playerPrefs_TurretRotationSpeed * Time.deltaTime * 40, 0);
						turretX.x = turretX.x - (rotatespeed.y * screenSize * 0.85f * playerPrefs_TurretRotationSpeed * Time.deltaTime * 40);						
						turretX.x = Mathf.Clamp(turretX.x, -40, 24.4f);
						tankturret_updown.transform.localEulerAngles = turretX;
						gun.transform.localEulerAngles = turretX;
					}
				}
			}
		
		// A negative pitch reads back as 320 to 360. Across that range the camera's local z is
		// moved linearly from -7.5 (at 360) to -5.5 (at 320); 340, for example, gives -6.5.
		if(tankturret_updown.transform.localEulerAngles.x < 360 && tankturret_updown.transform.localEulerAngles.x > 320){
			Vector3 vector_cam;
			vector_cam = cam.transform.localPosition;	
			vector_cam.z = remap(tankturret_updown.transform.localEulerAngles.x, 360f, 320, -7.5f, -5.5f);
			cam.transform.localPosition = vector_cam;
		}
	}

	public void FixedUpdate (){
		// Acceleration mode ignores mass. The push is 50 units along the drag direction in turret
		// space, and a zero touchMoveVector normalizes to zero, so it adds no force.
		if (transform.parent.rigidbody.velocity.sqrMagnitude < tankspd)
			transform.parent.rigidbody.AddForce(tankturret.transform.TransformDirection(new Vector3(
				touchMoveVector.x * -1, 0, touchMoveVector.y * -1).normalized * 100) * 0.5f, 
				ForceMode.Acceleration);
	}
	
	/// <summary>
	/// Spawns the muzzle effect facing the same way as the main camera and the bullet at firepoint.
	/// It then tags the bullet and asks the other peers to replay the shot.
	/// </summary>
	public void OpenFire (){
		GameObject b = null;
		
		Instantiate(fireEffect, fireEffectPoint.position, Camera.main.transform.rotation); 
		b = (GameObject)Instantiate(bullet, firepoint.position, firepoint.rotation); 
		
		// Damage is 250 while is_largen is set, a truncated 75% of atk while is_minify is set (atk
		// 30 gives 22), and plain atk otherwise.
		if(is_largen)
			b.GetComponent<BulletProperty>().damage = 250;
		else if(is_minify)
			b.GetComponent<BulletProperty>().damage = (int)(playerproperty.atk * 0.75f);
		else
			b.GetComponent<BulletProperty>().damage = playerproperty.atk;
		
		b.GetComponent<BulletProperty>().tankname = playerproperty.playername;
		b.GetComponent<BulletProperty>().team = playerproperty.playerteam;
		b.GetComponent<BulletProperty>().is_player = true;
		b.GetComponent<BulletProperty>().sender = Network.player;
		b.GetComponent<BulletProperty>().playerTank = playerCollider;
		
		// Sends the local player as the sender so the remote copies credit the same shooter.
		networkView.RPC("RpcOpenFire", RPCMode.Others, Network.player);
	}
	
	[RPC]
	public void RpcOpenFire (NetworkPlayer info){
		GameObject b = null;
		
		Instantiate(fireEffect, fireEffectPoint.position, Camera.main.transform.rotation); 

		b = (GameObject)Instantiate(bullet, firepoint.position, firepoint.rotation); 
		
		if(is_largen)
			b.GetComponent<BulletProperty>().damage = 250;
		else if(is_minify)
			b.GetComponent<BulletProperty>().damage = (int)(playerproperty.atk * 0.75f);
		else
			b.GetComponent<BulletProperty>().damage = playerproperty.atk;
		
		b.GetComponent<BulletProperty>().tankname = playerproperty.playername;
		b.GetComponent<BulletProperty>().team = playerproperty.playerteam;
		b.GetComponent<BulletProperty>().is_network = true;
		b.GetComponent<BulletProperty>().is_player = true;
		b.GetComponent<BulletProperty>().sender = info;
		b.GetComponent<BulletProperty>().playerTank = playerCollider;
	}
	
	/// <summary>
	/// Linear remap from one range to another. The input range may run backwards, as in 360 to 320.
	/// </summary>
	public float remap(float value, float from1, float to1, float from2, float to2) {
		return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
	}
	
	/// <summary>
	/// The one-frame yield lets Input.touchCount reflect the finished release before it is checked.
	/// </summary>
	public IEnumerator CheckTouchCount (){
		yield return null;
		
		if (Input.touchCount == 0)
			whoisthefirst = 9;
	}
}
