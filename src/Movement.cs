/*
 * Drives the player on each physics step. It refreshes the HP readout, aims with a raycast, moves
 * on the flags in the static ControlsData, follows with the camera, and fires and reloads the held
 * Weapon. Start finds the HUD elements by tag, scales them to the screen, and reads the speed,
 * reload and accuracy bonuses from the BaseChar stats. Ammo lives on the Weapon as loaded rounds
 * plus a count of spare magazines. Shot spends rounds, PreReloadWeapon and ReloadWeapon empty the
 * magazine and start a timer, and switchCapacity refills once that timer reaches zero. FixedUpdate
 * clears each ControlsData flag it consumes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Movement : MonoBehaviour {
	
	private const int Forward  = 0;
	private const int Left     = 1;
	private const int Right    = 2;
	private const int Back     = 3;
	
	private float[] animWeight;
	
	public GameObject weaponFlash;
	public GameObject weaponFire;
	
	private GUIText        AmmoText;
    private GUITexture     WeaponPic;
	private GUIText HPBar;
	
	/// <summary>
	/// Degrees added to the auto-aim cone for each ShootAccuracy stat point.
	/// </summary>
	public float accuracyPesUp = 5f;
	
	private Health         playerHealth;
	private GameObject     cam;
	
	private Transform myTransform;
	
	private Vector3 moveVector;
	
	public int moveSpeed   = 1;
	
	/// <summary>
	/// Stat points. Speed is moveSpeed + _bonusSpeedUp × SpeedBonus; for example, 1 + 3 × 0.5 gives
	/// 2.5 units per second.
	/// </summary>
	private int _bonusSpeedUp;
	private int _bonusAccuracy;
	public float SpeedBonus;
	
	/// <summary>
	/// Scales both the camera's height and its distance behind the player. The scroll wheel changes
	/// it in 0.1 steps, within roughly 0.9 to 2.0.
	/// </summary>
	public float _cameraZoom = 1.2f;
	
	public Animation ReloadAnimation;
	public AnimationClip ReloadAnimationClip;
	
	public float camSmoothTime = 0.3f;
	/// <summary>
	/// SmoothDamp's velocity state must persist between calls, so it is a field rather than a
	/// local.
	/// </summary>
	private Vector3 camVelocity = Vector3.zero;
	
	private bool isMoving;
	/// <summary>
	/// Time.time of the last shot attempt. A value of 0 lets the first shot fire at once.
	/// </summary>
	private float _lastAttack;
	private float _reloadTimeout;
	
	private int _reloadSpeedUp;
	private float _reloadTimeBonus;
	private float _minReloadTime;
	
	private Transform     weaponModel = null;
	private Weapon        weapon      = null;
	private Transform     bulletSpawn;
	private Transform     shellSpawn;
	private AudioSource   weaponAudio;
	private AnimationState myAnimState;
	private PlayerAnimation playerAnim;
	
	private Color defaultWeaponColor;
	private GUITexture weaponSlot;
	
	private LevelStatistic lvlStatClass;
	
	void Start()
	{
		Transform TransformSlot = GameObject.FindGameObjectWithTag("SwitchWeapon").transform;
		weaponSlot = TransformSlot.gameObject.GetComponent<GUITexture>();
		defaultWeaponColor = weaponSlot.color;
		// Sizes the slot to a quarter of the screen width, with a height of width / 6.4. A
		// 1280-wide screen gives 320 by 200, with y at Screen.height - 200.
		weaponSlot.pixelInset = new Rect(Screen.width - Screen.width / 4, Screen.height - Screen.width / 6.4f,
		         Screen.width / 4, Screen.width / 6.4f);
		WeaponPic = TransformSlot.Find("WeaponPic").gameObject.GetComponent<GUITexture>();
		WeaponPic.pixelInset = weaponSlot.pixelInset;
		AmmoText  = TransformSlot.Find("AmmoText").gameObject.GetComponent<GUIText>();
		// Scales AmmoText's authored offset by the slot width relative to 163 pixels; a 320-wide
		// slot gives a factor of about 1.96.
		float pixelOffsetCorrection = WeaponPic.pixelInset.width / 163f;
		AmmoText.pixelOffset = new Vector2(AmmoText.pixelOffset.x * pixelOffsetCorrection + WeaponPic.pixelInset.x, 
	                 Screen.height - Screen.width / 6.4f + (AmmoText.pixelOffset.y * pixelOffsetCorrection));
		
		GUIText MoneyText = GameObject.FindGameObjectWithTag("MoneyText").GetComponent<GUIText>();
		MoneyText.pixelOffset = new Vector2(Screen.width/2, Screen.height - 22);
	
		HPBar = GameObject.FindGameObjectWithTag("HPBar").GetComponent<GUIText>();
	    playerHealth = gameObject.GetComponent<Health>();
		myTransform  = transform;
		cam          = GameObject.FindGameObjectWithTag("MainCamera");
		GameObject WeaponObj = GameObject.FindGameObjectWithTag("Weapon");
	    // Without a Weapon-tagged object, Start stops here, so stat bonuses, volume and the muzzle
	    // effects are not set up. Shot and the reload code check weapon for null.
	    if (WeaponObj == null)
		   return;
		weapon       = WeaponObj.GetComponent<Weapon>();
		weaponModel  = WeaponObj.transform;
		bulletSpawn  = weaponModel.Find("BulletSpawn");
		shellSpawn   = weaponModel.Find("Eject");
		weaponAudio  = WeaponObj.audio;
		_reloadTimeBonus = weapon.ReloadTimeBonus;
		_minReloadTime = weapon.MinReloadTime;
		_lastAttack  = 0f;
		_reloadTimeout = 0f;
		WeaponPic.texture = weapon.MenuPic; 
		AmmoText.text = weapon.curCapacityCount + "/" + weapon.curAmmo;
		
		
		BaseCharacter baseChar = GameObject.Find("BaseChar").GetComponent<BaseCharacter>();
		
		_bonusSpeedUp = baseChar.GetPlayerStat("BonusSpeed").BaseValue;
		_reloadSpeedUp = baseChar.GetPlayerStat("ReloadSpeedBonus").BaseValue;
		_bonusAccuracy = baseChar.GetPlayerStat("ShootAccuracy").BaseValue;
		
        AudioListener.volume = PlayerPrefs.GetInt("SoundVolume", 100) / 100f;
		
		playerAnim = gameObject.GetComponentInChildren<PlayerAnimation>();
		
		// The fields start as prefabs and are replaced by spawned instances parented to
		// BulletSpawn. This lets them follow the muzzle and lets SetWeapon reparent them.
		weaponFire   = Instantiate(weaponFire, bulletSpawn.position, Quaternion.identity) as GameObject;
		weaponFlash  = Instantiate(weaponFlash, bulletSpawn.position, Quaternion.identity) as GameObject;
		weaponFire.transform.parent = bulletSpawn;
        weaponFlash.transform.parent = bulletSpawn;
		// RateOfFire is used as seconds between shots, so each particle lives one shot interval.
		weaponFire.particleEmitter.maxEnergy = weapon.RateOfFire;
		weaponFire.active = false;
		weaponFlash.active = false;
	}
	
	void  FixedUpdate ()
	{		
		HPBar.text = playerHealth.CurrentHealth.ToString() + "\n_____\n\n" + playerHealth.maxHealth.ToString();
		// The float cast avoids integer division. For example, 50 of 100 health gives 0.5, a
		// colour halfway between red and green.
		HPBar.material.color = Color.Lerp(Color.red, Color.green, (float)playerHealth.CurrentHealth / playerHealth.maxHealth);
		
		if (Input.GetAxis("Mouse ScrollWheel") < 0 && _cameraZoom < 2.0f)
			_cameraZoom += 0.1f;
		else if (Input.GetAxis("Mouse ScrollWheel") > 0 && _cameraZoom >= 1.0f)
			_cameraZoom -= 0.1f;
		
		// The default ray passes through the player's own screen point. With no other input it
		// hits near the player, and the 1-unit check then skips turning.
		Ray  ray = cam.camera.ScreenPointToRay(cam.camera.WorldToScreenPoint(myTransform.position));
		
		// On mobile, a touch point aims the ray, or a stick shot vector goes to auto-aim. On
		// desktop, an overridden shot goes to auto-aim; otherwise the mouse aims.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
		  if (ControlsData.touched)
	        ray = cam.camera.ScreenPointToRay(new Vector3(ControlsData.hit.position.x, ControlsData.hit.position.y, 0f));
		  else if (ControlsData.ShootOverrided)
		  {
		    ShootIntercepted(ControlsData.ShootVector);
		  }
		}
		else
		{
		  if (ControlsData.ShootOverrided) 
		   {
		     ShootIntercepted(ControlsData.ShootVector);
		   }
		  else
		    ray  = cam.camera.ScreenPointToRay (Input.mousePosition);
		}
		
		RaycastHit hit;
		
		// Every layer except bits 2, 8 and 10.
		int layerMask = ~((1 << 2) | (1 << 8) | (1 << 10));

		bool aimed = Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask);
		
		
		// The player turns only toward hits more than 1 unit away horizontally, which avoids
		// looking along a near-zero vector. A Slerp factor of 1 makes the turn instant.
		if (!ControlsData.ShootOverrided && aimed)
	    {
		if (Vector2.Distance(new Vector2(myTransform.position.x, myTransform.position.z), new Vector2(hit.point.x, hit.point.z)) > 1f)        
          myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation( 
	            new Vector3(hit.point.x, myTransform.position.y, hit.point.z) - myTransform.position), 1f);
		}
		
		isMoving = false;
		
		// Directions are world axes, not the player's facing. Each flag is cleared once read, so
		// input must set it again every step.
		if (ControlsData.MoveUp)
		{
			moveVector = Vector3.forward * (moveSpeed + _bonusSpeedUp * SpeedBonus) * Time.deltaTime;
		    isMoving = true;
			
			ControlsData.MoveUp = false;
		}
		else if (ControlsData.MoveDown)
		{
		  moveVector = Vector3.back * (moveSpeed + _bonusSpeedUp * SpeedBonus) * Time.deltaTime;
		  isMoving = true;
			
		  ControlsData.MoveDown = false;
		}
		
		// Combining with a vertical move blends halfway and scales by 1.4. Forward plus right at
		// speed s gives (0.5, 0, 0.5)s × 1.4 = (0.7, 0, 0.7)s, a length of about 0.99s, so
		// diagonal speed stays near straight speed.
		if (ControlsData.MoveRight)
		{
			if (isMoving)
			 moveVector = (Vector3.Lerp(moveVector, Vector3.right * (moveSpeed + _bonusSpeedUp * SpeedBonus) * Time.deltaTime, 0.5f)) * 1.4f;
			else
			{
			  moveVector = Vector3.right * (moveSpeed + _bonusSpeedUp * SpeedBonus) * Time.deltaTime;
		      isMoving = true;
			}
			
			ControlsData.MoveRight = false;
		}
		else if (ControlsData.MoveLeft)
		{
			if (isMoving)
			  moveVector = (Vector3.Lerp(moveVector, Vector3.left * (moveSpeed + _bonusSpeedUp * SpeedBonus) * Time.deltaTime, 0.5f)) * 1.4f;
			else
		    {		
			  moveVector = Vector3.left * (moveSpeed + _bonusSpeedUp * SpeedBonus) * Time.deltaTime;
			  isMoving = true;
			}	
			
			ControlsData.MoveLeft = false;
		}

	if (isMoving)
    {		
		RaycastHit drawnLine;
			// The probe reaches ahead by the collider's bounds diagonal times the step, plus one
			// step.
			var vectorRay     = moveVector * collider.bounds.size.magnitude;
		
		// A non-trigger rigidbody in the way is pushed with 10 × own mass instead of the player
		// moving. A trigger lets the move through. Any other hit blocks the move.
		if (Physics.Linecast(collider.bounds.center, collider.bounds.center + vectorRay + moveVector, out drawnLine, -1))
		{
		  if (drawnLine.rigidbody && !drawnLine.collider.isTrigger)
	        drawnLine.rigidbody.AddForce(moveVector.normalized * 10f * rigidbody.mass);
		  else if (drawnLine.collider.isTrigger)
              myTransform.position += moveVector;
		}
		else
          myTransform.position += moveVector;

	}
		
		// The camera keeps the player's x, sits at height (y + 7) × zoom and 5 × zoom behind. With
		// y at 0 and zoom at 1.2, that is 8.4 up and 6 back.
		Vector3 newCameraVector = new Vector3(myTransform.position.x, (myTransform.position.y + 7.0f) * _cameraZoom, myTransform.position.z - 5f * _cameraZoom);
		cam.transform.position = Vector3.SmoothDamp(cam.transform.position, newCameraVector, ref camVelocity, camSmoothTime);
	
		// Desktop fire needs the mouse button held, no overridden shot this step, and LastTap at
		// 0.
		bool isTouch = false;
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		  isTouch = ControlsData.touched;
		else
		  isTouch = Input.GetMouseButton(0) && !ControlsData.ShootOverrided && (ControlsData.LastTap == 0);
		
		if (isTouch && aimed)
          Shot(hit.point);
	    
		if (ControlsData.Reload)
		{
		  if (weapon != null) PreReloadWeapon(weapon);	
		  
		  ControlsData.Reload = false;
		}
		
		if (weapon != null)
		{
		  // The timer is clamped at 0 because the reload code tests for exactly zero.
		  if (weapon.CurReloadTime > 0)
		   weapon.CurReloadTime -= Time.deltaTime;
	
		  if (weapon.CurReloadTime < 0)
		     weapon.CurReloadTime = 0f;
		
		  switchCapacity(weapon);   
		}
		
		if (Input.GetKeyUp(KeyCode.T))                  //Временная вставка для тестов
		{
		   GameObject go = GameObject.Find("__LevelStatistic");
		   if (go)
		     lvlStatClass = go.GetComponent<LevelStatistic>();
		}
		
		// Per-step inputs are reset here, after all of this step's uses.
		ControlsData.touched = false;
		if (playerAnim) playerAnim.Proceed();
		ControlsData.ShootOverrided = false;
	}
	
	/// <summary>
	/// Returns false only for null. Otherwise it rebinds the muzzle, audio and HUD picture to the
	/// new weapon and resets the fire-rate gate.
	/// </summary>
	public bool SetWeapon(GameObject newWeapon)
	{
		if (newWeapon == null)
			return false;
	  
		  weaponModel = newWeapon.transform;
	      weapon      = newWeapon.GetComponent<Weapon>();
		  bulletSpawn = weaponModel.Find("BulletSpawn");
		  weaponFire.transform.parent = bulletSpawn;
		  weaponFlash.transform.parent = bulletSpawn;
		  shellSpawn  = weaponModel.Find("Eject");
		  weaponAudio = newWeapon.audio;
		  WeaponPic.texture = weapon.MenuPic; 
		  _lastAttack = 0f;
		
		  if (weapon.CurReloadTime > 0)
		  {
			// A weapon switched in mid-reload restarts its full ReloadSpeed, without the stat
			// reduction that ReloadWeapon applies.
			weapon.CurReloadTime = weapon.ReloadSpeed;
			StartCoroutine(SwitchColors());
			switchCapacity(weapon);   
			weaponAudio.PlayOneShot(weapon.reloadSound); 

		}
		  AmmoText.text = weapon.CurCapacityCount + "/" + weapon.CurAmmo;
		  
		return true;
	}
	
	/// <summary>
	/// Acts only when no reload is running and a spare magazine remains. When ejectOnReload is set,
	/// one shell per Capacity round is thrown out first.
	/// </summary>
	void PreReloadWeapon(Weapon preRealoadWeapon)
	{
		if (preRealoadWeapon.CurReloadTime == 0)
		{		
			if (preRealoadWeapon.CurCapacityCount <= 0)
			  return;
			
			if (weapon.ejectOnReload)
			{
				for(int i = 0; i < weapon.Capacity; i++)
			    {
				GameObject shellObj = Instantiate(weapon.shell, shellSpawn.position, shellSpawn.rotation) as GameObject;

				// Upward with random sideways and forward spread; each shell is removed after 3
				// seconds.
				shellObj.rigidbody.AddForce((myTransform.up + myTransform.right * Random.Range(-5, 5) + myTransform.forward * Random.Range(-0.9f, 0.9f)), ForceMode.VelocityChange);
				Destroy(shellObj, 3);
				}
			}
		weaponAudio.PlayOneShot(weapon.noAmmoSound);
		weaponAudio.PlayOneShot(preRealoadWeapon.reloadSound);
		ReloadWeapon(preRealoadWeapon); 
		}
	}
	
	/// <summary>
	/// Runs only with a spare magazine and a magazine that is not full. The rounds left in the
	/// magazine are discarded by zeroing CurAmmo. The timer is set only if none is running.
	/// </summary>
	public void ReloadWeapon(Weapon toReloadWeapon)
	{
		if ((toReloadWeapon.CurCapacityCount > 0) && (toReloadWeapon.CurAmmo < toReloadWeapon.Capacity))
		{

			toReloadWeapon.CurAmmo = 0;
			
			if (toReloadWeapon.CurReloadTime == 0)
			{
				// For example, ReloadSpeed 2 with 3 points × 0.25 bonus gives 1.25. With a minimum
				// of 1.5, the timer uses 1.5 instead.
				if (toReloadWeapon.ReloadSpeed - _reloadSpeedUp * _reloadTimeBonus > _minReloadTime)
				   toReloadWeapon.CurReloadTime = toReloadWeapon.ReloadSpeed - _reloadSpeedUp * _reloadTimeBonus;
				else
				   toReloadWeapon.CurReloadTime = _minReloadTime;
				
				StartCoroutine(SwitchColors()); 
			}
          }
	}
	
	/// <summary>
	/// Refills only when the timer is zero, the magazine is empty, and a spare exists. For example,
	/// Capacity 30 with 3 spares becomes 30 loaded and 2 spares.
	/// </summary>
	private void switchCapacity(Weapon scWeapon)
	{
		if ((scWeapon.CurReloadTime > 0f) || (scWeapon.CurAmmo != 0))
			return;
		
		if (scWeapon.CurCapacityCount > 0)
		{
		  scWeapon.CurAmmo = scWeapon.Capacity;
		  scWeapon.CurCapacityCount--;
		
		  AmmoText.text = weapon.CurCapacityCount + "/" + weapon.CurAmmo;
		}
	}
	
	/// <summary>
	/// Maps the 2D stick vector onto x/z. Among mobs with a clear line, ignoring bits 8 and 9, it
	/// keeps the nearest one inside the aim cone.
	/// </summary>
	private void ShootIntercepted(Vector3 vector)
	{
		Quaternion lookVector = Quaternion.LookRotation(new Vector3(vector.x, 0f, vector.y));
		Vector3 tempShootVector = Vector3.zero;
		
		GameObject[] mobs = GameObject.FindGameObjectsWithTag("Mob");
		foreach(GameObject mob in mobs)
		{
			if (!Physics.Linecast(myTransform.position, mob.transform.position, ~((1 << 8) | (1 << 9))))
			{
			  // The cone half-angle in degrees is AutoAimAccuracy + points × accuracyPesUp; for
			  // example, 15 + 2 × 5 gives 25.
			  if (Quaternion.Angle(lookVector, Quaternion.LookRotation(mob.transform.position - myTransform.position)) <= ControlsData.AutoAimAccuracy + _bonusAccuracy * accuracyPesUp)
			  {
				if ((tempShootVector == Vector3.zero) || (Vector3.Distance(myTransform.position, tempShootVector) > Vector3.Distance(myTransform.position, mob.transform.position)))
				  tempShootVector = mob.transform.position;
			  }
			}
		}
		
		// With no mob chosen, the shot goes to a point 10 units along the stick direction.
		if (tempShootVector == Vector3.zero)
		  tempShootVector = myTransform.position + new Vector3(vector.x, 0f, vector.y) * 10f;
		
		myTransform.rotation = Quaternion.LookRotation(tempShootVector - myTransform.position);
		Shot(tempShootVector);
	}
	
	/// <summary>
	/// Fires one round at target. Every shot attempt is paced by RateOfFire.
	/// </summary>
	private void Shot(Vector3 target)
	{
		if (weapon == null || weaponModel == null)
			return;
		
		// Limits fire rate; a RateOfFire of 0.2 allows at most 5 shots per second.
		if ((_lastAttack == 0) || ((Time.time - _lastAttack) >= weapon.RateOfFire))
		{
			if (_reloadTimeout == 0)
			{
  			   if (weapon.curAmmo > 0)
			   {
				// A target nearer than the muzzle returns here, before _lastAttack is updated.
				if (Vector3.Distance(myTransform.position, bulletSpawn.position) > Vector3.Distance(myTransform.position, target))
				  return;
			
				Quaternion shotDirection;
				
				// Inaccurate weapons flatten the target to muzzle height, so the shot travels
				// level.
				if (!weapon.IsAccurate)
				   shotDirection = Quaternion.LookRotation(new Vector3(target.x, bulletSpawn.position.y, target.z) - bulletSpawn.position);
				else
				  shotDirection = Quaternion.LookRotation(target - bulletSpawn.position);
				
				GameObject bulletObj = Instantiate(weapon.bullet, bulletSpawn.position, shotDirection ) as GameObject;
				
				if (weapon.CloseTarget)
				{
					// The bullet's name is set to MaxDamage as text before PointBlank is sent.
					bulletObj.name = weapon.MaxDamage.ToString();
					bulletObj.SendMessage("PointBlank", weapon.CloseTarget);
				}
				else
				{
					AmmoData bullet = bulletObj.GetComponent<AmmoData>();
				    bullet.SetAmmoData(bulletSpawn.position, weapon.MaxRange, weapon.BulletSpeed, weapon.MinDamage, weapon.MaxDamage, true);
				}
				
				
				weaponAudio.Play();
				weaponFire.active = true;
				weaponFlash.active = true;
				// The muzzle fire and flash stay visible for 0.1 seconds.
				StartCoroutine(DisableWeaponEffects(0.1f));
				
				if (!weapon.ejectOnReload)
				{
					GameObject shellObj = Instantiate(weapon.shell, shellSpawn.position, shellSpawn.rotation) as GameObject;
					shellObj.rigidbody.AddForce((myTransform.right * Random.Range(2, 5) + myTransform.forward * Random.Range(-0.9f, 0.9f)), ForceMode.VelocityChange);
					Destroy(shellObj, 3);
				}
				weapon.curAmmo--;
				
				AmmoText.text = weapon.CurCapacityCount + "/" + weapon.CurAmmo;
				}
				
				// An empty magazine starts a reload at once.
				if (weapon.curAmmo == 0)
				{
				   PreReloadWeapon(weapon);
				}
				
				if ((weapon.curAmmo == 0) && (weapon.CurCapacityCount == 0))
				  weaponAudio.PlayOneShot(weapon.noAmmoSound);
				
			  // Also set when the magazine was empty, so empty-gun clicks are paced too.
			  _lastAttack = Time.time;
			}
		}
	}
	
	IEnumerator DisableWeaponEffects(float time)
	{
		yield return new WaitForSeconds(time);
		weaponFire.active = false;
		weaponFlash.active = false;
	}
	
	/// <summary>
	/// Shows "Reloading", then blinks the slot red and back every 0.3 seconds while the held
	/// weapon's timer runs. switchCapacity restores the ammo text when it refills.
	/// </summary>
	private IEnumerator SwitchColors()
	{
		AmmoText.text = "Reloading";
		
		while (weapon.CurReloadTime > 0)
		{
		  weaponSlot.color = new Color(1f, 0f, 0f, 0.5f);
		  yield return new WaitForSeconds(0.3f);
		  weaponSlot.color = defaultWeaponColor;
		  yield return new WaitForSeconds(0.3f);
		}
	
		yield return null;
	}
}
