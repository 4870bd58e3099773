/*
 * Runs a first-person player's guns, health and coins in a Unity scene. Update reads input each
 * frame: number keys change models through switchWeapon, Reload and Fire act on currentWeapon's
 * counters, and a short ray from the main camera finds weapon stands and log cases to buy from or
 * repair. Fire casts hit rays and passes damage to zombie_controller according to the body-part
 * tag that was hit, while FixedUpdate refills the held weapon's cooldown and fades the hurt
 * overlay. applyDamage lowers hp and, on death, turns the camera into a falling physics body and
 * turns off control. OnGUI draws ammo, hp, coins, prices, crosshair, scope and blood from the
 * flags that Update sets.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.SceneUtils;

using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Characters.FirstPerson;

public class weapon_controller : MonoBehaviour {

	/// <summary>
	/// Per-weapon settings and live ammo state, edited in the Inspector through the Serializable
	/// attribute; each entry keeps its own rounds while another weapon is held.
	/// </summary>
	[System.Serializable]
	public class Weapon{
		public string name;
		/// <summary>
		/// Means the player owns the weapon: switchWeapon refuses entries where it is false, buying
		/// at a stand sets it, and death clears it for the held weapon.
		/// </summary>
		public bool enabled = false;
		public GameObject model;
		public GameObject muzzle;
		/// <summary>
		/// Spawn point for the model and holder of the AudioSource that plays fireSound;
		/// reloadSound also plays at its position.
		/// </summary>
		public Transform position;
		public Transform muzzlePosition;
		/// <summary>
		/// New model instances are placed at position and then parented here.
		/// </summary>
		public Transform parent;
		/// <summary>
		/// Compared with the tag of the root object hit by the 2-unit use ray, to find this
		/// weapon's stand.
		/// </summary>
		public string tagName;
		public string ammoTagName;
		/// <summary>
		/// Marks the held weapon: Start equips the first entry that has it set, and switchWeapon
		/// clears it on all the others.
		/// </summary>
		public bool current=false;

		public weaponType type = weaponType.pistol;

		public AudioClip fireSound,reloadSound,readySound;

		/// <summary>
		/// Cooldown target: FixedUpdate raises _fireRate by 0.1 per step until it reaches this, and
		/// a shot needs _fireRate at least this high.
		/// </summary>
		public float fireRate;
		/// <summary>
		/// Rounds in the loaded magazine; each shot takes one, and firing needs a positive value.
		/// </summary>
		public int clipSize;
		public int maxClipSize;
		/// <summary>
		/// Counts reserve rounds, not magazines: a stand purchase adds maxClipSize to it and caps
		/// it at maxClips.
		/// </summary>
		public int clips;
		public int maxClips;

		/// <summary>
		/// Largest random offset, in screen pixels, added on each axis to every ray cast from the
		/// screen centre.
		/// </summary>
		public float fireRadius;
		public float backKick;
		public float damage;

		/// <summary>
		/// Rays cast per shot; each one can hit and deal damage separately, while backKick is added
		/// only once per shot.
		/// </summary>
		public int bulletsPerShot = 1;
		[HideInInspector]
		public float _fireRate;
		[HideInInspector]
		public int need;
		/// <summary>
		/// cost buys the weapon; ammoCost buys a refill once the weapon is owned.
		/// </summary>
		public int cost,ammoCost;
	}

	public enum weaponType{
		pistol,
		rifle,
		shotgun,
		knife,
		sniper
	}

	public Weapon[] weapons;//Организуем массив оружия. Длинна массива равна числу видов оружия
	[HideInInspector]
	public GameObject currentModel;//Создаем вспомогательную переменную для определения соответствия его установленному виду
	[HideInInspector]
	public Weapon currentWeapon;
	public GUISkin skin;
	public Texture clipsRound;

	public Texture button;
	public Texture crosshair;

	/// <summary>
	/// draw shows the price prompt and useImage and hides the crosshair; drawSniper shows the scope
	/// overlay; drawCost adds the price label. Update sets them and OnGUI reads them.
	/// </summary>
	bool draw = false;
	bool drawSniper = false;
	bool drawCost = false;

	public GameObject bulletMark;
	public GameObject bloodEffect;
	public GameObject dirtEffect;
	public LayerMask rayMask;

	public AudioClip ammoPickup;

	/// <summary>
	/// Price shown by the prompt: the weapon cost, ammo cost or repair cost of whatever the use ray
	/// last hit.
	/// </summary>
	int _cost;

	public int hp = 100, maxHp = 100;
	/// <summary>
	/// Strength of the hurt overlay: each hit adds its damage, FixedUpdate removes 0.1 per step,
	/// and OnGUI uses _dmg/100 as the blood texture's alpha.
	/// </summary>
	float _dmg;

	public int coins;
	public Texture coinsTex;

	public AudioClip hitSound,deathSound;

	public Texture sniperScope;
	[HideInInspector]
	public bool canChange = true;

	public AudioClip buyClip;

	public GameObject endMenu;
	public GameObject menuControl;

	public Image useImage;

	public Texture blood;

	public AudioClip woodRepair;

	/// <summary>
	/// Equips the first weapon flagged current; that weapon must also be enabled, because
	/// switchWeapon ignores weapons that aren't owned.
	/// </summary>
	void Start(){
		foreach(Weapon wpm in weapons){
			
			if(wpm.current){
			
				switchWeapon(wpm);
			
				break;
			}
		}
	}

	/// <summary>
	/// Runs once per physics step, so the cooldown and the overlay fade follow the fixed timestep
	/// rather than the frame rate. Because the test is &lt;=, _fireRate can pass fireRate by one
	/// 0.1 step; with fireRate 0.3 a shot is ready about three steps after firing.
	/// </summary>
	void FixedUpdate(){
		
		if(currentWeapon!=null){
			
			if(currentWeapon._fireRate<=currentWeapon.fireRate)currentWeapon._fireRate += 0.1f;
		}
		
		if(_dmg>0)_dmg -= 0.1f;
	}

	/// <summary>
	/// Starts the reload animation but moves no rounds itself; it only caps need to the reserve, so
	/// need 7 with clips 4 becomes 4. Shotguns set the animator's reload bool instead of playing
	/// the reload sound. With an empty reserve it does nothing.
	/// </summary>
	public void reloadWeapon(){  
		
		if(currentWeapon.clips>0){
			
			if(currentWeapon.clips<currentWeapon.need){
				
				currentWeapon.need = currentWeapon.clips;
			}
			
			currentModel.GetComponent<Animator>().Play("Reload");  
			
			if(currentWeapon.type!=weaponType.shotgun){	
				
				AudioSource.PlayClipAtPoint(currentWeapon.reloadSound,currentWeapon.position.position);
			}
			else{
				
				currentModel.GetComponent<Animator>().SetBool("reload",true);
			}
		}
	}

	
	// Update is called once per frame
	void Update () {


		// Keeps the use icon in step with draw, and changes enabled only when the value differs.
		if(draw){ 

			if(!useImage.enabled){ 

				useImage.enabled = true; 

			} 

		}else if(useImage.enabled){ 

			useImage.enabled = false; 

		}

		// Keys 1 to 6 pick weapons by array index; switchWeapon ignores null, unowned or
		// already-held entries, and ignores any change while canChange is false.
		if (Input.GetKeyDown (KeyCode.Alpha1)) {

			switchWeapon(weapons[0]);

		}  

		if (Input.GetKeyDown (KeyCode.Alpha2)) {

			switchWeapon(weapons[1]);


		}  

		if (Input.GetKeyDown (KeyCode.Alpha3)) {

			switchWeapon(weapons[2]);

		}  

		if (Input.GetKeyDown (KeyCode.Alpha4)) {

			switchWeapon(weapons[3]);

		}  

		if (Input.GetKeyDown (KeyCode.Alpha5)) {

			switchWeapon(weapons[4]);

		}  

		if (Input.GetKeyDown (KeyCode.Alpha6)) {

			switchWeapon(weapons[5]);

		}  

		if(currentWeapon!=null){
		
			// All gun actions pause while timeScale is zero.
			if (Time.timeScale > 0f) {

				if(CrossPlatformInputManager.GetButtonDown("Reload")){

			if(canChange){

				// A reload needs a magazine that isn't full and some reserve rounds; for example,
				// maxClipSize 12 and clipSize 5 give need 7.
				if(currentWeapon.clipSize<currentWeapon.maxClipSize && currentWeapon.clips>0){

					canChange = false;
					currentWeapon.need = currentWeapon.maxClipSize-currentWeapon.clipSize;
					reloadWeapon ();

				}

			}

				}

					// Pistol, sniper and shotgun fire once per press through GetButtonDown; the
					// rifle uses GetButton, so holding Fire shoots each time the cooldown is
					// ready. Knife has no case here.
					switch (currentWeapon.type){

					case weaponType.pistol:{


							if(CrossPlatformInputManager.GetButtonDown("Fire")){
							

							if(canChange){
							
							// Every case runs the same shot: play Fire, cast rays, parent a muzzle
							// flash to the muzzle point, spend one round, restart the cooldown and
							// play fireSound through the weapon's AudioSource.
							if(currentWeapon._fireRate>=currentWeapon.fireRate && currentWeapon.clipSize>0){  

								currentModel.GetComponent<Animator>().Play( "Fire"); 
								Fire (); 
								GameObject fm = ((GameObject)Instantiate(currentWeapon.muzzle, currentWeapon.muzzlePosition.position, currentWeapon.muzzlePosition.rotation));  

								fm.transform.SetParent(currentWeapon.muzzlePosition); 

								currentWeapon.clipSize-=1;
								currentWeapon._fireRate = 0; 
								currentWeapon.position.gameObject.GetComponent<AudioSource>().clip = currentWeapon.fireSound;
							

								currentWeapon.position.gameObject.GetComponent<AudioSource>().Play();
							
					
							}
							}  

						}  
						}
					break;

					case weaponType.sniper:{


						if(CrossPlatformInputManager.GetButtonDown("Fire")){
							

							if(canChange){
							
								if(currentWeapon._fireRate>=currentWeapon.fireRate && currentWeapon.clipSize>0){  

									currentModel.GetComponent<Animator>().Play( "Fire"); 
									Fire (); 
									GameObject fm = ((GameObject)Instantiate(currentWeapon.muzzle, currentWeapon.muzzlePosition.position, currentWeapon.muzzlePosition.rotation));  
									fm.transform.SetParent(currentWeapon.muzzlePosition); 
									currentWeapon.clipSize-=1;
									currentWeapon._fireRate = 0; 
									currentWeapon.position.gameObject.GetComponent<AudioSource>().clip = currentWeapon.fireSound;
									currentWeapon.position.gameObject.GetComponent<AudioSource>().Play();
									
								}
								
							}  
							
						}  

						if(canChange){

						// Holding Aim moves the field of view halfway to 15 each frame and hides
						// the weapon camera; letting go eases it back toward 60. From 60 the steps
						// run 37.5, then 26.25, and so on.
						if(CrossPlatformInputManager.GetButton("Aim")){
							
							drawSniper = true;
							Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 15, 0.5f);
							
							if(GameObject.FindGameObjectWithTag("WeaponCamera").GetComponent<Camera>().enabled){
								
								GameObject.FindGameObjectWithTag("WeaponCamera").GetComponent<Camera>().enabled = false;
							}
						}
						else{
							
							if(!GameObject.FindGameObjectWithTag("WeaponCamera").GetComponent<Camera>().enabled){
								
								GameObject.FindGameObjectWithTag("WeaponCamera").GetComponent<Camera>().enabled = true;
							}
							
							Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 60, 0.5f);
							drawSniper = false;
						}
						}
						else{
							
							// While canChange is false, for example during a reload, the scope is
							// forced off and TiltShift on the main camera is disabled.
							if(!GameObject.FindGameObjectWithTag("WeaponCamera").GetComponent<Camera>().enabled){
								
								GameObject.FindGameObjectWithTag("WeaponCamera").GetComponent<Camera>().enabled = true;
							}
							
							Camera.main.GetComponent<TiltShift>().enabled = false;
							Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 60, 0.5f);
							drawSniper = false;
						}
					}
					break;

					case weaponType.shotgun:{


						if(CrossPlatformInputManager.GetButtonDown("Fire")){
							

							if(canChange){
							
								if(currentWeapon._fireRate>=currentWeapon.fireRate && currentWeapon.clipSize>0){  
									

									currentModel.GetComponent<Animator>().Play( "Fire");
									
									Fire (); 
									GameObject fm = ((GameObject)Instantiate(currentWeapon.muzzle, currentWeapon.muzzlePosition.position, currentWeapon.muzzlePosition.rotation));  
									fm.transform.SetParent(currentWeapon.muzzlePosition); 
									currentWeapon.clipSize-=1;
									currentWeapon._fireRate = 0; 
									currentWeapon.position.gameObject.GetComponent<AudioSource>().clip = currentWeapon.fireSound;
									currentWeapon.position.gameObject.GetComponent<AudioSource>().Play();
									
								}
								
							}
							else{
								
								// Pressing Fire while canChange is false clears the animator's
								// reload bool that reloadWeapon set for shotguns.
								currentModel.GetComponent<Animator>().SetBool("reload",false);
							}
						}
					}
					break;


					case weaponType.rifle:{


						if(CrossPlatformInputManager.GetButton("Fire")){
							
							
							if(canChange){
							
								if(currentWeapon._fireRate>=currentWeapon.fireRate && currentWeapon.clipSize>0){  

						
									currentModel.GetComponent<Animator>().Play( "Fire");
									Fire (); 
									GameObject fm = ((GameObject)Instantiate(currentWeapon.muzzle, currentWeapon.muzzlePosition.position, currentWeapon.muzzlePosition.rotation));  
									fm.transform.SetParent(currentWeapon.muzzlePosition); 
									currentWeapon.clipSize-=1;
									currentWeapon._fireRate = 0; 
									currentWeapon.position.gameObject.GetComponent<AudioSource>().clip = currentWeapon.fireSound;
									
									
									currentWeapon.position.gameObject.GetComponent<AudioSource>().Play();
									
								}
								
							} 
						}
					}
					break;

					default:
						break;

				}
			}
		}

				RaycastHit hit;


				// Looks 2 units ahead from the main camera for things to buy or repair; f records
				// whether a usable target was found and is later copied to draw.
				if ( Physics.Raycast( Camera.main.transform.position, Camera.main.transform.forward, out hit, 2)  ) {
					
					
					bool f = false;
					
					foreach(Weapon wpm in weapons){
						
						// Weapon stands are matched by the root object's tag; the prompt shows the
						// purchase price until the weapon is owned, then the ammo price.
						if (hit.collider.transform.root.gameObject.tag == wpm.tagName){ 

							f = true;

							drawCost = true;

							if(!wpm.enabled){

								_cost = wpm.cost;

							}
							else{

								_cost = wpm.ammoCost;

							}

					if (CrossPlatformInputManager.GetButtonDown("Use")){



						// Buying needs coins of at least cost; the coins are taken even if
						// switchWeapon skips the change because canChange is false.
						if(!wpm.enabled){ 

									if(coins>=wpm.cost){

							wpm.enabled = true; 
							switchWeapon(wpm); 
										coins -= wpm.cost; 

										AudioSource.PlayClipAtPoint(buyClip,transform.position);

									}

						}
						else{ 

								// An owned weapon's stand equips that weapon, then sells one
								// magazine's worth of rounds if the player can pay and the reserve
								// isn't full. With maxClipSize 30, maxClips 90 and clips 75, clips
								// goes to 105, is capped at 90, and the full ammoCost is still
								// charged.
								switchWeapon(wpm); 

								if(coins>=wpm.ammoCost && wpm.clips<wpm.maxClips){

									wpm.clips += wpm.maxClipSize; 
										coins-=wpm.ammoCost; 

										if(wpm.clips>wpm.maxClips){

											wpm.clips = wpm.maxClips;

										}

										AudioSource.PlayClipAtPoint(buyClip,transform.position);

								} 
							} 
						} 
					}
				} 	


				//---------log case--------------

				if(hit.collider.transform.root.gameObject.tag == "LogCase"){

					log_case_control lc = hit.collider.transform.root.gameObject.GetComponent<log_case_control>();

					// The prompt appears only if at least one log slot is empty, and it shows
					// repairCost.
					for(int i = 0; i < lc.logs.Length; i++){

						if(lc.logs[i]==null){

						f = true;

							drawCost = true;

							_cost = lc.repairCost;


						break;

						}
					}

							if (CrossPlatformInputManager.GetButtonDown("Use")){

								if(f){

									// A single repairCost refills every empty slot: each one gets
									// a new logInst at the matching logPos with that slot's local
									// scale, parented to the case and stored back in logs.
									if(coins>=lc.repairCost){

								for(int i = 0; i < lc.logs.Length; i++){

											if(lc.logs[i]==null){

												GameObject s = ((GameObject)Instantiate(lc.logInst, lc.logPos[i].transform.position, lc.logPos[i].transform.rotation));

												lc.logs[i] = s.GetComponent<log_control>();
												s.transform.localScale = lc.logPos[i].localScale;
												s.transform.SetParent(lc.gameObject.transform);

							}

								}

										coins -= lc.repairCost;

										AudioSource.PlayClipAtPoint(woodRepair,lc.gameObject.transform.position);

							}
						}

							}

			}

				//---------log case--------------

			draw = f;

			} 
			else{

					// Nothing is within 2 units, so the prompt and the use icon go away.
					draw = false;

			}
	}

	/// <summary>
	/// Subtracts damage while hp is above zero and adds it to the hurt overlay. The death branch
	/// runs only once, because it adds a Rigidbody to the main camera that later calls will find:
	/// hp is clamped to 0, the held weapon is marked unowned and its model destroyed, the camera
	/// falls as a physics body with drag 2, the end menu and cursor appear, and movement, menu
	/// control and this component are disabled.
	/// </summary>
	public void applyDamage (int dmg) { 
		
		
		if(hp>0){  
			
			hp-=dmg; 

			_dmg += dmg;
			
			AudioSource.PlayClipAtPoint(hitSound,transform.position);
			
		}  
		if(hp<=0){  
			
			if(!Camera.main.gameObject.GetComponent<Rigidbody>()){  

			hp = 0;  
			currentWeapon.enabled = false;  
			Destroy(currentModel);  
			Camera.main.gameObject.AddComponent<Rigidbody>();  
			Camera.main.gameObject.GetComponent<Rigidbody>().drag = 2; 
			Camera.main.gameObject.GetComponent<Rigidbody>().angularDrag = 2; 
			Camera.main.gameObject.AddComponent<BoxCollider>(); 

			endMenu.SetActive(true); 
			
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
			
			GetComponent<FirstPersonController>().enabled = false;  
			menuControl.GetComponent<menu_control>().enabled = false; 
			
			GetComponent<weapon_controller>().enabled = false; 
			
			AudioSource.PlayClipAtPoint(deathSound,transform.position);
			
			}
		}
	}
	
	/// <summary>
	/// Changes models only when canChange allows it and wpn is owned and differs from the held
	/// weapon: the old instance is destroyed, the new one is placed at position and parented, the
	/// current flags move to it, the scope resets to a field of view of 60 with the weapon camera
	/// back on, and Ready_go plays.
	/// </summary>
	void switchWeapon( Weapon wpn ) {  
		

		if(canChange){

		if (wpn != null && wpn != currentWeapon && wpn.enabled){ 
			
			if (  currentModel != null){  
				
				Destroy(currentModel.gameObject);  
				
			}
			
			GameObject inst = ((GameObject)Instantiate(wpn.model, wpn.position.position, wpn.position.rotation));  
			
			inst.transform.SetParent(wpn.parent);
			
			foreach(Weapon wpm in weapons){
				
				if(wpm.current){
					
					wpm.current = false;
				}
			}
			
			currentModel = inst;  
			currentWeapon = wpn;  
			
			wpn.current = true; 
			
			if(drawSniper){
				
				drawSniper = false;
				Camera.main.fieldOfView = 60;
				GameObject.FindGameObjectWithTag("WeaponCamera").GetComponent<Camera>().enabled = true;
			}
			
			//аниму действия

				currentModel.GetComponent<Animator>().Play("Ready_go");
			
		}
		}
	}

	/// <summary>
	/// Adds recoil to the mouse look once, then casts bulletsPerShot rays of length 100 filtered by
	/// rayMask.
	/// </summary>
	void Fire () { 
		
		
		GetComponent<FirstPersonController>().m_MouseLook.kick += currentWeapon.backKick;
		
		for (int i = 0; i < currentWeapon.bulletsPerShot; i++) {

			RaycastHit hit; 

			// Each ray starts at the screen centre plus a random offset of up to fireRadius on
			// both axes, so the pellets spread over a square.
			Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width/2+Random.Range(-currentWeapon.fireRadius,currentWeapon.fireRadius), Screen.height/2+Random.Range(-currentWeapon.fireRadius,currentWeapon.fireRadius),0));
			
			
			if ( Physics.Raycast( ray, out hit, 100f, rayMask.value) ){
				

				GameObject g;
				
				//Если враг то наносим урон
				
				zombie_controller zc = hit.collider.transform.root.gameObject.GetComponent<zombie_controller>();


				// Damage depends on the collider's tag and goes to the zombie_controller on the
				// hit root: head x10, body x2, each hand /2 and leg x1, after damage is truncated
				// to int. With damage 25 these give 250, 50, 12 and 25. Head and hands count only
				// while that part is active.
				switch(hit.collider.tag){

					case "zm_head":

						if(zc.head.activeSelf){

							zc.applyDamage(((int)currentWeapon.damage)*10);


							// Here and for the hands, non-pistol hits with damage of 20 or more
							// call the matching Rush method and move the hit object to the NPCs
							// layer.
							if(currentWeapon.type != weaponType.pistol && currentWeapon.damage>=20){


								zc.headRush();

								hit.transform.gameObject.layer = LayerMask.NameToLayer("NPCs");
							}
							
							g = ((GameObject)Instantiate(bloodEffect,hit.point,hit.transform.rotation));
							
							g.transform.up = hit.normal;
							
						}

						break;



					case "zm_body":

						zc.applyDamage(((int)currentWeapon.damage)*2);
						g = ((GameObject)Instantiate(bloodEffect,hit.point,hit.transform.rotation));
						
						g.transform.up = hit.normal;

						break;


				case "zm_lefthand":
					
					if(zc.leftHand.activeSelf){
						
						zc.applyDamage(((int)currentWeapon.damage)/2);

						if(currentWeapon.type != weaponType.pistol && currentWeapon.damage>=20){


							zc.leftHandRush();

							hit.transform.gameObject.layer = LayerMask.NameToLayer("NPCs");
						}
						
						g = ((GameObject)Instantiate(bloodEffect,hit.point,hit.transform.rotation));
						
						g.transform.up = hit.normal;
					}

					break;

				case "zm_righthand":
					
					if(zc.rightHand.activeSelf){
						
						zc.applyDamage(((int)currentWeapon.damage)/2);

						if(currentWeapon.type != weaponType.pistol && currentWeapon.damage>=20){


							zc.rightHandRush();

							hit.transform.gameObject.layer = LayerMask.NameToLayer("NPCs");
						}

						g = ((GameObject)Instantiate(bloodEffect,hit.point,hit.transform.rotation));
						
						g.transform.up = hit.normal;
					}

					break;

				case "zm_leg":
					
					
					zc.applyDamage(((int)currentWeapon.damage));
					g = ((GameObject)Instantiate(bloodEffect,hit.point,hit.transform.rotation));
					
					g.transform.up = hit.normal;

					break;

				default:
				
				// Other surfaces get a dirt effect aligned to the hit normal, unless they are
				// tagged nomarks.
				if(hit.collider.tag != "nomarks"){
					
					
				
					g = ((GameObject)Instantiate(dirtEffect,hit.point,hit.transform.rotation));
				
					
					g.transform.up = hit.normal;
				
				}

					break;
				}
				
				
				// Any Rigidbody that is hit is pushed along the ray by 1000 times damage, once per
				// pellet.
				Rigidbody r = hit.collider.gameObject.GetComponent<Rigidbody>();
				
				
				if(r!=null)
					r.AddForce(ray.direction*(1000*currentWeapon.damage));
				
			}
			
		}
		
	}

	void OnGUI () {
		
		GUI.skin = skin;

		// w and h are half the clipsRound texture size; they place the ammo box at bottom right,
		// the hp box at bottom left and the coin counter above the hp box.
		int w = clipsRound.width/2;
		int h = clipsRound.height/2;
		
		if(currentWeapon!=null){ 
			
			
			GUI.DrawTexture(new Rect(Screen.width-w-10,Screen.height-h-10,w,h),clipsRound);
			GUI.Box(new Rect(Screen.width-w-10,Screen.height-h-10,w,h),currentWeapon.clipSize+"/"+currentWeapon.clips);
			
			
			GUI.DrawTexture(new Rect(10,Screen.height-h-10,w,h),clipsRound);
			GUI.Box(new Rect(10,Screen.height-h-10,w,h),hp.ToString());
			
			
			
		}

		// While a target is in reach, the coin icon and, when drawCost is set, the price appear
		// below the screen centre.
		if(draw  ){

			GUI.Label(new Rect(Screen.width/2-button.width/2-10-coinsTex.width/2, Screen.height/2+120, coinsTex.width/2, coinsTex.height/2),coinsTex);
			if(drawCost)GUI.Label(new Rect(Screen.width/2-button.width/2, Screen.height/2+110, 200, button.height),_cost.ToString());

		}
		
		// The crosshair shows only when a weapon is held, no prompt is shown and the scope is off.
		if(!draw&&currentWeapon!=null && !drawSniper){
			
			GUI.DrawTexture(new Rect(Screen.width/2-crosshair.width/2, Screen.height/2-crosshair.height/2, crosshair.width, crosshair.height),crosshair);
		}
		
		if(drawSniper){
			
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height),sniperScope,ScaleMode.ScaleToFit);
		}

		GUI.Label(new Rect(10, Screen.height-10-h-h, coinsTex.width/2, coinsTex.height/2),coinsTex);
		GUI.Label(new Rect(20+coinsTex.width/2, Screen.height-10-h-h-coinsTex.height/4+7, 200, coinsTex.height),coins.ToString());


		// The blood texture is drawn every frame with alpha _dmg/100, so a 25-damage hit starts at
		// 0.25 and fades out over 250 physics steps.
		GUI.color = new Color(1f,1f,1f,_dmg/100);

		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height),blood,ScaleMode.ScaleToFit);


			}
		
}
