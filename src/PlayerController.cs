/*
 * Drives the player hero of a 2D platformer. Each Update reads arrow keys and the input flags that
 * on-screen buttons set on MainScene.Instance, turns them into a smoothed, gravity-affected
 * velocity for CharacterController2D.move, then scrolls the camera and line-casts for enemies and
 * bricks. Pickups and enemy contacts arrive through OnTriggerEnter2D and change the shared
 * GameContex power flags (super, shooting, shield), which pick every animation and the outcome of
 * each hit. MainScene.isStopClick blocks button input once death, a win or pipe entry begins.
 * Enemy deaths and pipe entry destroy the controller and hand the body to Rigidbody2D, so Update
 * must then skip movement through playerDie or isTriggerMatCong.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class PlayerController : MonoBehaviour
{
	// movement config
	public float gravity = -25f;
	/// <summary>
	/// runSpeed times ±0.66 is the target horizontal speed, 6 · 0.66 = 3.96 units/s, which Update
	/// eases toward.
	/// </summary>
	public float runSpeed = 6f;
	public float groundDamping = 2f; // how fast do we change direction? higher means faster
	/// <summary>
	/// Both dampings scale Time.deltaTime in the Lerp in Update: at 60 fps about 2/60 ≈ 3% of the
	/// remaining speed gap closes each grounded frame, 5/60 ≈ 8% in the air.
	/// </summary>
	public float inAirDamping = 5f;
	/// <summary>
	/// Grounded take-off speed is sqrt(1.8 · jumpHeight · 25): 2 gives sqrt(90) ≈ 9.49 units/s
	/// while small, and the 1.2 set on powering up gives sqrt(54) ≈ 7.35.
	/// </summary>
	public float jumpHeight = 2f;
	[HideInInspector]
	private float normalizedHorizontalSpeed;
	
	// Cache
	public Prime31.CharacterController2D _controller;
	private tk2dSpriteAnimator _animator;
	private RaycastHit2D _lastControllerColliderHit;
	/// <summary>
	/// Carried between frames; Update replaces it with the controller's resulting velocity after
	/// each move, and the jump button handlers write its y directly.
	/// </summary>
	public Vector3 _velocity;
	/// <summary>
	/// Left limit for the hero's local x: postLeftCamera x plus camera x, with 0.198 added in Start
	/// and 0.1 each time the camera follows.
	/// </summary>
	private float postLeftCamera_Cache;
	/// <summary>
	/// Fixed once in Awake as postLeftCamera local y plus camera local y minus 0.5; falling below
	/// it marks the hero dead.
	/// </summary>
	private float postPlayer_DieY;
	/// <summary>
	/// True during the one-second window after shrinking, when enemy triggers and the layer 11
	/// casts leave the hero unharmed; Finish_BaoVe clears it.
	/// </summary>
	private bool baovePlayer = false;
	/// <summary>
	/// Set by a shot and cleared on shoot release; while set, Update plays the shooting animation
	/// every frame.
	/// </summary>
	private bool isShoot = false;
	/// <summary>
	/// Shown only during the baovePlayer window.
	/// </summary>
	public GameObject shieldObj;
	
	// End game
	public bool playerDie = false;
	
	/// <summary>
	/// Reads MainScene.Instance, so that singleton must already exist when this Awake runs.
	/// </summary>
	void Awake()
	{
		postPlayer_DieY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y - 0.5f;
		
		_animator = GetComponent<tk2dSpriteAnimator>();
		_controller = GetComponent<CharacterController2D>();
		
		// listen to some events for illustration purposes
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
	}
	
	/// <summary>
	/// jump also gets an onPressed listener, which feeds the hold counter in Btn_PlayerJumpPress.
	/// </summary>
	void Start()
	{
		postLeftCamera_Cache = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 0.198f;
		
		MainScene.Instance.btn_PlayerLeft.onDown.AddListener(Btn_PlayerLeftDown);
		MainScene.Instance.btn_PlayerRight.onDown.AddListener(Btn_PlayerRightDown);
		MainScene.Instance.btn_PlayerJump.onDown.AddListener(Btn_PlayerJumpDown);
		MainScene.Instance.btn_PlayerDown.onDown.AddListener(Btn_PlayerDownDown);
		MainScene.Instance.btn_PlayerShoot.onDown.AddListener(Btn_PlayerShootDown);
		
		MainScene.Instance.btn_PlayerLeft.onUp.AddListener(Btn_PlayerLeftUp);
		MainScene.Instance.btn_PlayerRight.onUp.AddListener(Btn_PlayerRightUp);
		MainScene.Instance.btn_PlayerJump.onUp.AddListener(Btn_PlayerJumptUp);
		MainScene.Instance.btn_PlayerJump.onPressed.AddListener(Btn_PlayerJumpPress);
		MainScene.Instance.btn_PlayerDown.onUp.AddListener(Btn_PlayerDownUp);
		MainScene.Instance.btn_PlayerShoot.onUp.AddListener(Btn_PlayerShootUp);
	}
	
	void onControllerCollider(RaycastHit2D hit)
	{
		if (hit.normal.y == 1f)
			return;
	}
	
	void onTriggerEnterEvent(Collider2D col)
	{
	}
	
	
	void onTriggerExitEvent(Collider2D col)
	{
	}
	
	// Trigger
	void OnTriggerEnter2D(Collider2D col)
	{
		// Tags are compared with decoded strings. Each pickup plays a sound, awards 1000 points at
		// the item, switches the animation, destroys the item and parents a pickup effect to the
		// hero at its origin.
		if(col.tag == EncryptManager.getInstance().decode("IAAAPDgdAAcJFQI=")){ // mushroom
			PriraDor.SoundManager.ToSupper();
			GameContex.isSupperMario = true;
			
			// Lifts the hero 0.1 units as it switches to the super state.
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.1f, 0);
			MainScene.Instance.InstanceTextScore(1000, col.transform.position);
			_animator.Play(EncryptManager.getInstance().decode("Hg0MGg0HMBobER0JBzEEFAAT"));
			// Lowers take-off speed to sqrt(1.8 · 1.2 · 25) ≈ 7.35 units/s, from ≈ 9.49 when
			// small.
			jumpHeight = 1.2f;
			Destroy(col.gameObject);
			
			GameObject efa = (GameObject) Instantiate(MainScene.Instance.effectAnItem, Vector3.zero,Quaternion.identity);
			Transform t_efa = efa.transform;
			t_efa.parent = transform;
			t_efa.localPosition = Vector3.zero;
		}
		else if(col.tag == EncryptManager.getInstance().decode("Jg4M")){ // flower
			// A flower grants shooting only to a hero that is already super; a small hero gets the
			// mushroom result and needs a second flower to shoot.
			if(GameContex.isSupperMario){
				PriraDor.SoundManager.Trigger_Item();
				GameContex.isShooting = true;
				MainScene.Instance.InstanceTextScore(1000, col.transform.position);
				_animator.Play(EncryptManager.getInstance().decode("DBQBDw0BMAMbDB0="));
			}
			else{
				PriraDor.SoundManager.ToSupper();
				GameContex.isSupperMario = true;
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.1f, 0);
				MainScene.Instance.InstanceTextScore(1000, col.transform.position);
				_animator.Play(EncryptManager.getInstance().decode("Hg0MGg0HMBobER0JBzEEFAAT"));
				jumpHeight = 1.2f;
			}
			
			Destroy(col.gameObject);
			
			GameObject efa = (GameObject) Instantiate(MainScene.Instance.effectAnItem, Vector3.zero,Quaternion.identity);
			Transform t_efa = efa.transform;
			t_efa.parent = transform;
			t_efa.localPosition = Vector3.zero;
		}
		else if(col.tag == EncryptManager.getInstance().decode("PQAC")){ // star
			PriraDor.SoundManager.Trigger_Item();
			// isShield takes first priority in every animation choice and turns enemy contacts
			// into enemy deaths instead of damage.
			GameContex.isShield = true;
			MainScene.Instance.InstanceTextScore(1000, col.transform.position);
			_animator.Play(EncryptManager.getInstance().decode("HRUMETcfGgQe"));
			Destroy(col.gameObject);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.1f, 0);
			StartCoroutine(EncryptManager.getInstance().decode("PAQADB4QPAEHBAEIJhoPEw=="));
			
			GameObject efa = (GameObject) Instantiate(MainScene.Instance.effectAnItem, Vector3.zero,Quaternion.identity);
			Transform t_efa = efa.transform;
			t_efa.parent = transform;
			t_efa.localPosition = Vector3.zero;
		}
		else if(col.tag == EncryptManager.getInstance().decode("LQ4ZIAc=")){ // Ca Ngut
			PriraDor.SoundManager.KeoCo();
			// The object is found by a decoded name plus the current level number, so each level
			// needs one object named that way.
			GameObject end_gate = GameObject.Find(EncryptManager.getInstance().decode("IgAuDCQQGQwC") + GameContex.curLevel);
			end_gate.GetComponent<CotCoControler>().LaCo_MoveDown();
			StartCoroutine(EncryptManager.getInstance().decode("Pg0MGg0HOAAA"));
			// Here the next level is always curLevel + 1, while pipes take theirs from
			// MatCongController.numLevelNext.
			GameContex.nextLevel = GameContex.curLevel + 1;
		}
		else if(col.tag == EncryptManager.getInstance().decode("Jg4MIgYhBwAa") || col.tag == EncryptManager.getInstance().decode("LBQBDw0BKgcLDBQ=")){ 
			// Contacts during the baovePlayer window have no effect at all.
			if(!baovePlayer){
				if(GameContex.isShield){ // ao bao ve
					col.gameObject.GetComponent<EnemyHoaController>().EnemyHoa_Die();
				}
				else{
					// Any hit removes shooting; a super hero then shrinks and gets the one-second
					// window, and a small hero dies.
					GameContex.isShooting = false;
					if(GameContex.isSupperMario){
						_animator.Play(EncryptManager.getInstance().decode("Hg0MGg0HMAQHDwQzHAoCBA=="));
						GameContex.isSupperMario = false;
						transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.1f, 0);
						PriraDor.SoundManager.ToSmall();
						// Restores the small take-off speed of sqrt(90) ≈ 9.49 units/s.
						jumpHeight = 2f;
						baovePlayer = true;
						shieldObj.SetActive(true);
						
						StartCoroutine(EncryptManager.getInstance().decode("KAgDChsdMCsPDjsJ"));
					}
					else{
						// Death hands the body to physics: the collider is disabled so nothing
						// stops the fall, the controller is destroyed, and the Rigidbody2D gets
						// gravity, a (1, 3) velocity and a spin. playerDie routes later Updates
						// away from the destroyed controller.
						GetComponent<BoxCollider2D> ().enabled = false;
						GetComponent<tk2dSprite>().SortingOrder = 5;
						playerDie = true;
						Destroy (this._controller);
						
						GetComponent<Rigidbody2D> ().isKinematic = false;
						GetComponent<Rigidbody2D> ().gravityScale = 1f;
						GetComponent<Rigidbody2D> ().AddForce(new Vector2(5f,6f));
						GetComponent<Rigidbody2D> ().velocity = new Vector2(1f,3f);
						GetComponent<Rigidbody2D> ().AddTorque (-26f);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Ends the invulnerability window one second after it starts.
	/// </summary>
	IEnumerator Finish_BaoVe(){
		yield return new WaitForSeconds(1f);
		shieldObj.SetActive(false);
		baovePlayer = false;
	}
	
	void Update()
	{
		// Movement runs only while alive and not entering a pipe; those states can leave the
		// controller this block uses destroyed.
		if(!playerDie && !isTriggerMatCong){
			if( _controller.isGrounded ){
				// Zeroing y while grounded keeps gravity from building up while standing.
				_velocity.y = 0;
			}
			
			if( Input.GetKey(KeyCode.RightArrow) || MainScene.Instance.isPlayerRight){
				normalizedHorizontalSpeed = 0.66f;
				// Facing is the sign of localScale.x; shooting and stomping read it for direction.
				if( transform.localScale.x < 0f ){
					
					transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
				}
				
				
				// Animation priority is shield, then shooting, then super, then small; in the air
				// the take-off animation is left running.
				if( _controller.isGrounded ){
					if(GameContex.isShield){
						_animator.Play(EncryptManager.getInstance().decode("HRUMETcHGgc="));
					}
					else if(GameContex.isShooting){
						_animator.Play(EncryptManager.getInstance().decode("DBQBDw0BMBsbDw=="));
					}
					else if(GameContex.isSupperMario){
						_animator.Play(EncryptManager.getInstance().decode("Hg0MGg0HMBobER0JBzEcFAM="));
					}
					else{
						_animator.Play(EncryptManager.getInstance().decode("Hg0MGg0HMAQHDwQzBxsA"));
					}
				}
			}
			
			else if( Input.GetKey(KeyCode.LeftArrow) || MainScene.Instance.isPlayerLeft){
				normalizedHorizontalSpeed = -0.66f;
				if( transform.localScale.x > 0f ){
					transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
				}
				
				if( _controller.isGrounded ){
					if(GameContex.isShield){
						_animator.Play(EncryptManager.getInstance().decode("HRUMETcHGgc="));
					}
					else if(GameContex.isShooting){
						_animator.Play(EncryptManager.getInstance().decode("DBQBDw0BMBsbDw=="));
					}
					else if(GameContex.isSupperMario){
						_animator.Play(EncryptManager.getInstance().decode("Hg0MGg0HMBobER0JBzEcFAM="));
					}
					else{
						_animator.Play(EncryptManager.getInstance().decode("Hg0MGg0HMAQHDwQzBxsA"));
					}
				}
			}
			else{
				normalizedHorizontalSpeed = 0;
				if( _controller.isGrounded ){
					// On the ground, releasing stops the hero at once instead of easing; in the
					// air the Lerp below still eases.
					_velocity.x = 0;
					
					if(GameContex.isShield){
						_animator.Play(EncryptManager.getInstance().decode("HRUMETccCwUL"));
					}
					else if(GameContex.isShooting){
						_animator.Play(EncryptManager.getInstance().decode("DBQBDw0BMAAKDQg="));
					}
					else if(GameContex.isSupperMario){
						_animator.Play(EncryptManager.getInstance().decode("Hg0MGg0HMBobER0JBzEHBQEG"));
					}
					else{
						_animator.Play(EncryptManager.getInstance().decode("Hg0MGg0HMAQHDwQzHAoCBA=="));
					}
				}
			}
			
			// Played after the movement choice, so it overrides that choice each frame isShoot
			// stays set.
			if(isShoot){
				_animator.Play(EncryptManager.getInstance().decode("DBQBDw0BMBoGDgIY"));
			}
			
			
			// we can only jump whilst grounded
			if((_controller.isGrounded && Input.GetKeyDown( KeyCode.UpArrow)) || (_controller.isGrounded && MainScene.Instance.isPlayerJump)){ 
				// Both the arrow key and the button flag need isGrounded; with jumpHeight 2 the
				// take-off is sqrt(90) ≈ 9.49 units/s.
				_velocity.y = Mathf.Sqrt(1.8f * jumpHeight * -gravity); // jump
				
				if(GameContex.isShield){
					_animator.Play(EncryptManager.getInstance().decode("HRUMETcfGgQe"));
				}
				else if(GameContex.isShooting){
					_animator.Play(EncryptManager.getInstance().decode("DBQBDw0BMAMbDB0="));
				}
				else if(GameContex.isSupperMario){
					_animator.Play(EncryptManager.getInstance().decode("Hg0MGg0HMBobER0JBzEEFAAT"));
				}
				else{
					_animator.Play(EncryptManager.getInstance().decode("Hg0MGg0HMAQHDwQzHxsDEQ=="));
				}
				// The flag is cleared only here or on release, so a button press held until
				// landing still jumps on touchdown.
				MainScene.Instance.isPlayerJump = false;
			}
			
			
			// apply horizontal speed smoothing it
			var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
			// Example at 60 fps on the ground, starting from rest toward 3.96: 3.96 · 2/60 ≈ 0.13
			// units/s is gained in the first frame.
			_velocity.x = Mathf.Lerp( _velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor );
			
			// apply gravity before moving
			_velocity.y += gravity * 0.8f * Time.deltaTime;
			
			// if holding down bump up our movement amount and turn off one way platform detection for a frame.
			// this lets uss jump down through one way platforms
			if( _controller.isGrounded && ( Input.GetKey( KeyCode.DownArrow ) ) ){
				// Tripling the small negative y (about -0.33 at 60 fps after grounding) pushes the
				// hero down through a one-way platform while its detection is off.
				_velocity.y *= 3f;
				_controller.ignoreOneWayPlatformsThisFrame = true;
			}
			
			// move resolves collisions and updates isGrounded and velocity, which the rest of this
			// frame and the next frame use.
			_controller.move( _velocity * Time.deltaTime );
			
			
			// Camera Control
			if(normalizedHorizontalSpeed >= 0){
				// The camera only advances: it takes the hero's x when the hero is not moving left
				// and is at or past it, and never moves back.
				if(gameObject.transform.localPosition.x >= MainScene.Instance.cameraObj.localPosition.x ){
					MainScene.Instance.cameraObj.localPosition = new Vector3(gameObject.transform.localPosition.x, MainScene.Instance.cameraObj.localPosition.y, -10f);
					postLeftCamera_Cache = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 0.1f;
				}
			}
			// Clamping to the cached limit keeps the hero from walking left off screen.
			if(gameObject.transform.localPosition.x < postLeftCamera_Cache){
				gameObject.transform.localPosition = new Vector3(postLeftCamera_Cache, gameObject.transform.localPosition.y,0);
			}
			
			// grab our current _velocity to use as a base for all calculations
			_velocity = _controller.velocity;
			
			// player Die
			if(transform.localPosition.y < postPlayer_DieY && !isTriggerMatCong){
				// The controller is kept on this path; the next Update enters the playerDie
				// branch.
				playerDie = true;
			}
			
			// Va cham nguoi
			for(int i = -1; i < 2; i++){
				// Three vertical rays at x offsets +0.121, 0 and -0.121 run from 0.21 above the
				// hero's position to 0.3388 below, reaching under the feet, against the enemy
				// mask.
				RaycastHit2D hit = Physics2D.Linecast(new Vector2(transform.position.x - 0.121f * i, transform.position.y + 0.21f), new Vector2(transform.position.x - 0.121f * i, transform.position.y - 0.3388f), MainScene.Instance.layerEnemy);
				Debug.DrawLine(new Vector2(transform.position.x - 0.121f * i, transform.position.y + 0.21f), new Vector2(transform.position.x - 0.121f * i, transform.position.y - 0.3388f), Color.blue);
				if (hit)
				{
					if (hit.collider != null)
					{
						// Layer 14 enemies with this tag are stomped when the hero is airborne
						// over a living one, or on any contact with a dead one.
						if(hit.collider.transform.gameObject.layer == 14){ // Enemy
							if(hit.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("BgQMBzcQAQwDGA==")){
								if((!_controller.isGrounded && !hit.collider.transform.parent.GetComponent<EnemyController>().enemyDie) || hit.collider.transform.parent.GetComponent<EnemyController>().enemyDie){
									if(!GameContex.isShield && !baovePlayer){
										if(hit.collider != null){
											if((!_controller.isGrounded && !hit.collider.transform.parent.GetComponent<EnemyController>().enemyDie) || hit.collider.transform.parent.GetComponent<EnemyController>().enemyDie){
												// The bounce is far smaller than a jump: sqrt(0.268
												// · 2 · 25) ≈ 3.66 units/s when small, ≈ 2.84 with
												// jumpHeight 1.2. move is called at once so the hero
												// rises this frame.
												_velocity.y = Mathf.Sqrt(0.268f * jumpHeight * -gravity); // Jump on head
												_controller.move( _velocity * Time.deltaTime );
											
												// Facing left (negative localScale.x) passes true to
												// EnemyDie.
												if(!playerDie){
													if( transform.localScale.x < 0f ){
														hit.collider.transform.parent.GetComponent<EnemyController>().EnemyDie(true);
													}
													else{
														hit.collider.transform.parent.GetComponent<EnemyController>().EnemyDie(false);
													}
												}
											}
										}
									}
									else if(GameContex.isShield){
										hit.collider.transform.parent.GetComponent<EnemyController>().EnemyDie_TriggerHead();
									}
									// Skips the layer 11 check for this ray once a tagged layer 14
									// hit has been handled.
									continue;
								}
							}
						}
						
						// Layer 11 enemies with either tag harm the hero from any side; with
						// isShield the enemy is killed first, and the damage check below then
						// reads its enemyDie flag.
						if(hit.collider.transform.gameObject.layer == 11){ // Enemy Move
							if(hit.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("Kw8IDhE=") || hit.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("Kw8IDhFH")){ // Doi thu di chuyen ngang va hoa trieu an meo
								if(GameContex.isShield){
									hit.collider.transform.gameObject.GetComponent<EnemyController>().EnemyDie_TriggerHead();
								}
								// Same outcome as an enemy trigger contact, except the hero is not
								// lifted 0.1 when shrinking.
								if(!baovePlayer && !hit.collider.transform.gameObject.GetComponent<EnemyController>().enemyDie){
									GameContex.isShooting = false;
									if(GameContex.isSupperMario){
										_animator.Play(EncryptManager.getInstance().decode("Hg0MGg0HMAQHDwQzHAoCBA=="));
										PriraDor.SoundManager.ToSmall();
										GameContex.isSupperMario = false;
										jumpHeight = 2f;
										baovePlayer = true;
										shieldObj.SetActive(true);
										StartCoroutine(EncryptManager.getInstance().decode("KAgDChsdMCsPDjsJ"));
									}
									else{
										if(!hit.collider.transform.gameObject.GetComponent<EnemyController>().enemyDie){
											playerDie = true;
											GetComponent<BoxCollider2D> ().enabled = false;
											GetComponent<tk2dSprite>().SortingOrder = 5;
											
											Destroy (this._controller);
											
											GetComponent<Rigidbody2D> ().isKinematic = false;
											GetComponent<Rigidbody2D> ().gravityScale = 1f;
											GetComponent<Rigidbody2D> ().AddForce(new Vector2(5f,6f));
											GetComponent<Rigidbody2D> ().velocity = new Vector2(1f,3f);
											GetComponent<Rigidbody2D> ().AddTorque (-26f);
										}
									}
								}
							}
						}
					}
				}
			}
			
			// Three short rays above the head: from 0.3398 up at x+0, and from 0.326 up at x+0.1
			// and x-0.1, each ending 0.18 above the position, on the head-trigger mask.
			for(int i = -1; i < 2; i++){
				float _posY;
				if(i == -1){
					_posY = 0.3398f;
				}
				else{
					_posY = 0.326f;
				}
				
				float _add;
				if(i == -1){
					_add = 0f;
				}
				else if(i == 0){
					_add = 0.1f;
				}
				else{
					_add = -0.1f;
				}
				Debug.DrawLine(new Vector3(transform.position.x + _add, transform.position.y + _posY), new Vector3(transform.position.x + _add, transform.position.y + 0.18f), Color.white);
				RaycastHit2D hit = Physics2D.Linecast(new Vector3(transform.position.x + _add, transform.position.y + _posY), new Vector3(transform.position.x + _add, transform.position.y + 0.18f), MainScene.Instance.mask_HeadTrigger);
				
				if(hit.collider != null && hit.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("LBMEAAM=")){ // Vuon Gach
				
					// Any head contact cancels both the second-press jump and the held-jump boost.
					isOkPressX2 = false;
					jumpX2ClickDup = false;
					// readyHead is shared on MainScene and set false after a hit, and ReadyHead
					// sets it back after 0.38 s, so three rays over several frames give one brick
					// hit.
					if(MainScene.Instance.readyHead){
						
						_velocity.x = 0;
						
						hit.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().TriggerHead();
						// An enemy or a mushroom resting on the brick is affected only while
						// het_item is false.
						if(!hit.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().het_item){
							if(hit.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick != null){ // co quai vat tren gach, se chet!
								hit.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick.GetComponent<EnemyController>().EnemyDie_TriggerHead();
							}
							if(hit.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick != null){ // co nam tren gach, se rot xuong
								hit.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick.GetComponent<Item_Nam_Controller>().Change_normalizedHorizontalSpeed();
							}
						}
						MainScene.Instance.readyHead = false;
						StartCoroutine(EncryptManager.getInstance().decode("PAQMBxE9CggK"));
					}
				}
			}
			
		}
		else if(playerDie){
			// Runs every frame once playerDie is set, so the coroutine below is started again on
			// each of those frames.
			_animator.Play(EncryptManager.getInstance().decode("Hg0MGg0HMAQHDwQzEQcL"));
			StartCoroutine(EncryptManager.getInstance().decode("Pg0MGg0HKwAL"));
		}
	}
	
	IEnumerator ReadyHead(){
		yield return new WaitForSeconds(0.38f);
		MainScene.Instance.readyHead = true;
	}
	
	/// <summary>
	/// Fifteen seconds after a star, starts another coroutine and picks the non-shield animation
	/// with the same priority as Update.
	/// </summary>
	IEnumerator RemoveShieldStar(){
		yield return new WaitForSeconds(15f);
		StartCoroutine(EncryptManager.getInstance().decode("PQkEBgQRPB0PEzI4GigPDR4G"));
		
		if(GameContex.isShooting){
			_animator.Play(EncryptManager.getInstance().decode("DBQBDw0BMAAKDQg="));
		}
		else if(GameContex.isSupperMario){
			_animator.Play(EncryptManager.getInstance().decode("Hg0MGg0HMBobER0JBzEHBQEG"));
		}
		else{
			_animator.Play(EncryptManager.getInstance().decode("Hg0MGg0HMAQHDwQzHAoCBA=="));
		}
	}
	
	IEnumerator ShieldStar_ToFalse(){
		yield return new WaitForSeconds(1f);
		GameContex.isShield = false;
	}
	
	
	// Button
	public void Btn_PlayerLeftDown(){
		// isStopClick blocks presses only; release handlers always run, so held flags can still
		// clear.
		if(!MainScene.Instance.isStopClick){
			MainScene.Instance.isPlayerLeft = true;
			PriraDor.SoundManager.PlayClickButton();
		}
	}
	
	public void Btn_PlayerLeftUp(){
		MainScene.Instance.isPlayerLeft = false;
	}
	
	public void Btn_PlayerRightDown(){
		if(!MainScene.Instance.isStopClick){
			PriraDor.SoundManager.PlayClickButton();
			MainScene.Instance.isPlayerRight = true;
			
			// Kiem tra va cham nam ngang
			if(matCongTrigger != null && matCongTrigger.GetComponent<MatCongController>().isNgang){
				PlayerTrigger_CongNgang();
				GameContex.nextLevel = matCongTrigger.GetComponent<MatCongController>().numLevelNext;
				
				// Blocking clicks stops all further button input for the rest of the pipe
				// sequence.
				MainScene.Instance.isStopClick = true;
			}
		}
	}
	
	public void Btn_PlayerRightUp(){
		MainScene.Instance.isPlayerRight = false;
	}
	
	public void Btn_PlayerDownDown(){
		
		if(!MainScene.Instance.isStopClick){
			PriraDor.SoundManager.PlayClickButton();
			
			// Kiem tra vao mat cong
			if(matCongTrigger != null && matCongTrigger.GetComponent<MatCongController>().isDoc){
				PlayerTrigger_CongDoc();
				GameContex.nextLevel = matCongTrigger.GetComponent<MatCongController>().numLevelNext;
				
				MainScene.Instance.isStopClick = true;
			}
		}
	}
	
	public void Btn_PlayerDownUp(){
		MainScene.Instance.isPlayerRight = false;
	}
	
	bool isPlayerJumpX2 = false; // Check if user is jump x2
	public bool isOkPressX2 = false; // Check state jump 1
	
	public void Btn_PlayerJumpDown(){
		if(!MainScene.Instance.isStopClick){
			// Checked before the grounded branch, so the grounded press that arms the second jump
			// does not also fire it.
			if(jumpX2ClickDup){
				// Second jump: the first jump's formula with a fixed height of 1.188 in place of
				// jumpHeight, sqrt(1.8 · 1.188 · 25) ≈ 7.31 units/s, minus one frame of scaled gravity.
				_velocity.y = Mathf.Sqrt(1.8f * 1.188f * -gravity); // jump
				_velocity.y += gravity * 0.8f * Time.deltaTime;
				isPlayerJumpX2 = true;
				isOkPressX2 = false;
				PriraDor.SoundManager.BigJump();
				jumpX2ClickDup = false;
			}
			// A grounded press arms the second press and the hold boost; ReadyJumpX2Again clears
			// jumpX2ClickDup after 0.268 s.
			if(_controller.isGrounded){
				isOkPressX2 = true;
				jumpX2ClickDup = true;
				StartCoroutine(EncryptManager.getInstance().decode("PAQMBxE/GgQeOV8tEg8HDw=="));
				PriraDor.SoundManager.Jump();
			
			}
			// Update applies the take-off only while grounded, using this flag.
			MainScene.Instance.isPlayerJump = true;
		}
	}
	
	bool jumpX2ClickDup = false;
	
	IEnumerator ReadyJumpX2Again(){
		yield return new WaitForSeconds(0.268f);
		jumpX2ClickDup = false;
	}
	
	/// <summary>
	/// Counts onPressed calls since the last jump release.
	/// </summary>
	int timePressJump = 0;
	
	public void Btn_PlayerJumpPress(){
		
		timePressJump++;
		
		if(!MainScene.Instance.isStopClick){
			// Fires only on exactly the 12th call, once per hold: sqrt(2.0484 · 25) = sqrt(51.21)
			// ≈ 7.16 units/s, minus one frame of gravity.
			if(timePressJump == 12){
				if(!isPlayerJumpX2){
					if(isOkPressX2){
						_velocity.y = Mathf.Sqrt(2.0484f * -gravity); // jump
						_velocity.y += gravity * 0.8f * Time.deltaTime;
						isPlayerJumpX2 = true;
						isOkPressX2 = false;
						PriraDor.SoundManager.BigJump();
					}
				}
			}
		}
	}
	
	public void Btn_PlayerJumptUp(){
		// Releasing resets every jump flag and the hold counter, so the next hold starts from
		// zero.
		isOkPressX2 = false;
		MainScene.Instance.isPlayerJump = false;
		
		isPlayerJumpX2 = false;
		timePressJump = 0;
	}
	
	public GameObject bullet_Obj;
	float yLineCastChange = 0;
	
	public void Btn_PlayerShootDown(){
		if(!MainScene.Instance.isStopClick){
			if(GameContex.isShooting){
				// readyShootAgain limits firing; ReadyShootAgain sets it back after 0.268 s.
				if(readyShootAgain){
					GameObject bullet = (GameObject) Instantiate(bullet_Obj, Vector3.zero,Quaternion.identity);
					Transform t_bullet = bullet.transform;         
					
					PriraDor.SoundManager.PlayerShoot();
					
					// Sprite Play
					isShoot = true;
					if(transform.localScale.x < 0f){
						// Bullets go the way the hero faces at ±0.68, starting 0.2 ahead and 0.16
						// below the hero.
						bullet.GetComponent<BulletPlayer_Controller>().normalizedHorizontalSpeed = -0.68f;
						t_bullet.localPosition = new Vector3(transform.localPosition.x - 0.2f, transform.localPosition.y - 0.16f,0);
					}
					else{
						bullet.GetComponent<BulletPlayer_Controller>().normalizedHorizontalSpeed = 0.68f;
						t_bullet.localPosition = new Vector3(transform.localPosition.x + 0.2f, transform.localPosition.y - 0.16f,0);
					}
					
					t_bullet.parent = MainScene.Instance.Ins_Obj_Parent.transform;
					
					readyShootAgain = false;
					
					
					StartCoroutine(EncryptManager.getInstance().decode("PAQMBxEmBwYBFSwLFAcA"));
				}
			}
		}
	}
	
	public void Btn_PlayerShootUp(){
		isShoot = false;
	}
	
	bool readyShootAgain = true;
	IEnumerator ReadyShootAgain(){
		yield return new WaitForSeconds(0.268f);
		readyShootAgain = true;
	}
	
	/// <summary>
	/// Runs its body only while clicks are not blocked and blocks them at once, so repeated starts
	/// do nothing.
	/// </summary>
	IEnumerator PlayerDie(){
		if(!MainScene.Instance.isStopClick){
			MainScene.Instance.isStopClick = true;
			StartCoroutine(EncryptManager.getInstance().decode("PQkCFCocCCsPDwMJBy8KDAIH"));
			
			GameContex.numLifes--;
			
			GameContex.isSupperMario = false;
			GameContex.isShooting = false;
			GameContex.isShield = false;
			
			Debug.LogError(EncryptManager.getInstance().decode("KQAABisaAR0LGUMCAAMiCAsGG1U=") + GameContex.numLifes);
			
			// Example: numLifes 0 becomes -1 here, so level, coins and score reset and lives
			// return to 6.
			if(GameContex.numLifes < 0){
				PriraDor.SoundManager.GameOver();
				
				GameContex.curLevel = 1;
				GameContex.numCoin = 0;
				GameContex.numScore = 0;
				GameContex.numLifes = 6;
			}
			else{
				PriraDor.SoundManager.PlayerDie();
			}
			
			yield return new WaitForSeconds(1.6f);
			
			// Reloads the scene named by the decoded string after the 1.6 s pause.
			Application.LoadLevel(EncryptManager.getInstance().decode("PAQMBxE="));
		}
	}
	
	IEnumerator ShowBigBannerAdmod(){
		yield return new WaitForSeconds(0.6f);
		// The banner is shown only while MainScene.numTime is below 181.
		if(MainScene.Instance.numTime < 181){
			ShowAdmob.Instance.ShowBigBanner();
		}
	}
	
	/// <summary>
	/// Blocks input, shows the win effect, then after 1.6 s shows the win popup and hides the
	/// movement buttons.
	/// </summary>
	IEnumerator PlayerWin(){
		MainScene.Instance.isStopClick = true;
		
		// Show effect win
		MainScene.Instance.effectWinObj.SetActive(true);
		
		yield return new WaitForSeconds(1.6f);
		
		MainScene.Instance.popupWin.SetActive(true);
		MainScene.Instance.moveButton_Parent.SetActive(false);
	}
	
	/// <summary>
	/// Update and the button handlers read it only for null and its MatCongController flags.
	/// </summary>
	public GameObject matCongTrigger;
	/// <summary>
	/// While true, Update does nothing, leaving motion to the pipe coroutines.
	/// </summary>
	private bool isTriggerMatCong = false;
	
	public void PlayerTrigger_CongNgang(){
		isTriggerMatCong = true;
		// Controller removal and disabled collider let the hero pass into the pipe;
		// isTriggerMatCong stops Update, which would use the removed controller.
		GetComponent<BoxCollider2D> ().enabled = false;
		GetComponent<tk2dSprite>().SortingOrder = 0;
		
		Destroy (this._controller);
		
		GetComponent<Rigidbody2D> ().isKinematic = false;
		GetComponent<Rigidbody2D> ().gravityScale = 1f;
		
		StartCoroutine(EncryptManager.getInstance().decode("Pg0MGg0HMCQBFwgvGgAJLwoCBhI="));
		StartCoroutine(EncryptManager.getInstance().decode("Pg0MGg0HOAAA"));
	}
	
	/// <summary>
	/// Slides right 0.022 units per wait until 1 unit is covered, at least 46 steps since 1 / 0.022
	/// ≈ 45.5.
	/// </summary>
	IEnumerator Player_MoveCongNgang(){
		float posAdd = 0.022f;
		float posAddMax = transform.localPosition.x + 1f;
		while(true){
			yield return new WaitForSeconds(0.008f);
			transform.localPosition = new Vector3(transform.localPosition.x + posAdd, transform.localPosition.y, 0);
			if(transform.localPosition.x >= posAddMax){
				break;
			}
		}
	}
	
	/// <summary>
	/// Same hand-off as the horizontal pipe, with a different movement coroutine started.
	/// </summary>
	public void PlayerTrigger_CongDoc(){
		isTriggerMatCong = true;
		GetComponent<BoxCollider2D> ().enabled = false;
		GetComponent<tk2dSprite>().SortingOrder = 0;
		
		Destroy (this._controller);
		
		GetComponent<Rigidbody2D> ().isKinematic = false;
		GetComponent<Rigidbody2D> ().gravityScale = 1f;
		
		StartCoroutine(EncryptManager.getInstance().decode("Pg0MGg0HMCQBFwgvGgAJJQIA"));
		StartCoroutine(EncryptManager.getInstance().decode("Pg0MGg0HOAAA"));
	}
	
	/// <summary>
	/// Sinks 0.022 units per wait until 1 unit lower, again at least 46 steps.
	/// </summary>
	IEnumerator Player_MoveCongDoc(){
		float posAdd = 0.022f;
		float posAddMax = transform.localPosition.y - 1f;
		while(true){
			yield return new WaitForSeconds(0.008f);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - posAdd, 0);
			if(transform.localPosition.y <= posAddMax){
				break;
			}
		}
	}
}
