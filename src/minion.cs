/*
 * Runs one enemy that walks a spline path, takes damage and dies. Awake finds the wave script on
 * the "Packs"-tagged object and gives this object's splineMove the "Path"-tagged PathManager; both
 * objects must exist. Start picks four damage multipliers from armorType and scales spell damage
 * to maxHealth. Trigger hits either call lessTheHealth at once or start one-second poison, fire or
 * freeze ticks. lessTheHealth updates the health bar and the damageDone total, and calls Die once
 * when health reaches zero. Die hides the model, plays a death animation chosen by name prefix,
 * reports to the wave script, stops movement, drops gold and destroys the object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.IO;
using System.Collections.Generic;

public class minion : MonoBehaviour
{
	/// <summary>
	/// Shown when a hitTag trigger is entered and on death; hidden on exit only while alive.
	/// </summary>
	public GameObject Hideobject;
	/// <summary>
	/// Entry 0 is the poison effect, 1 fire and 2 freeze, so at least three entries are needed.
	/// </summary>
	public GameObject[] particleEffect;
	public float maxHealth;
	private float currentHealth;
	private bool isPoisoned;
	private bool isFired;
	private bool isFrozen;
	/// <summary>
	/// Ticks left for each effect over time. A new poison or fire hit resets its count to 5, giving
	/// five ticks one second apart.
	/// </summary>
	private int poisonCycle = 5;
	private int fireCycle = 5;
	private int freezeCycle = 5;
	private GameObject sliderParent;
	public GameObject specialDead;
	public GameObject[] currentMeshes;
	[HideInInspector]
	public List<GameObject> insideSlowArea = new List<GameObject>();
	[HideInInspector]
	public List<GameObject> insideMoneyArea = new List<GameObject>();
	UISlider slider;
	
	public int money;
	[HideInInspector]
	public int moneyBase;
	public float moveSpeed;
	[HideInInspector]
	public int slowFactor;
	[HideInInspector]
	public int moneyFactor;
	public GameObject moneyPrefab;
	private bool dead;
	/// <summary>
	/// Overwritten in Awake by the tag lookup.
	/// </summary>
	public wave waveScript;
	public string hitTag = "MainCamera";

	//Armor type
	public armorTypes armorType;
	public enum armorTypes {heavyArmor, lightArmor, unarmored};
	/// <summary>
	/// Set in Start from armorType. For example, on heavyArmor an Arrow with damage 20 deals 20×2 =
	/// 40.
	/// </summary>
	private float classicDMGMod;
	private float magicDMGMod;
	private float elementalDMGMod;
	private float poisonDMGMod;

	/// <summary>
	/// When null, movement calls go to the parent's splineMove instead.
	/// </summary>
	public SWS.splineMove splineM;
	private float modifikator;
	public float deadAnimationLenght = 2;
	/// <summary>
	/// Scaled in Start by maxHealth/1000: maxHealth 2000 gives 300×2 = 600 per spell hit. Armor
	/// does not change it.
	/// </summary>
	private float spellDamage = 300f;
	/// <summary>
	/// Engine quality level, read once in Start.
	/// </summary>
	private int kvalita;
	/// <summary>
	/// Damage per tick; each new poison or fire hit replaces it with that projectile's damage.
	/// </summary>
	private int poisonDMG = 10;
	private int fireDMG = 10;

	void Awake(){
		waveScript = GameObject.FindGameObjectWithTag("Packs").GetComponent<wave>();//Finds the script

		GetComponent<SWS.splineMove>().pathContainer = GameObject.FindGameObjectWithTag ("Path").GetComponent<SWS.PathManager>();
	}

	void Start(){
		moneyBase = money;
		currentHealth = maxHealth;
		// Delayed one second because the text display holding the health bar may not exist yet;
		// damage taken before this runs leaves the bar to setSlider.
		Invoke ("setSlider",1f);

		// Uses the parent's splineMove when splineM is not assigned.
		if(splineM != null)
			splineM.speed = moveSpeed;
		else
			transform.parent.GetComponent<SWS.splineMove>().speed = moveSpeed;

		if (armorType == armorTypes.heavyArmor) {
			classicDMGMod = 0.75f; 
			magicDMGMod = 2f;
			elementalDMGMod = 1.5f;
			poisonDMGMod = 0.5f;
		} else if (armorType == armorTypes.lightArmor) {
			classicDMGMod = 1f; 
			magicDMGMod = 1.5f;
			elementalDMGMod = 1.5f;
			poisonDMGMod = 1f;
		} else if (armorType == armorTypes.unarmored) {
			classicDMGMod = 1.25f; 
			magicDMGMod = 0.5f;
			elementalDMGMod = 0.75f;
			poisonDMGMod = 1.5f;
		}

		modifikator = maxHealth/1000;
		spellDamage = spellDamage * modifikator;
		// Effect particles are shown from quality level 2 up.
		kvalita = QualitySettings.GetQualityLevel ();
	}

	/// <summary>
	/// The bar's object comes from ColliderDisplayText.mText. The cached fraction in
	/// cacheSliderValue lets setProgressBar restore the value when the bar is re-enabled.
	/// </summary>
	void setSlider(){
		sliderParent = GetComponent<ColliderDisplayText>().mText.gameObject;
		sliderParent.GetComponent<cacheSliderValue>().sliderValue = currentHealth / maxHealth;
	}

	void OnTriggerEnter(Collider other) {

		// Each tag is tested on its own, and the tag decides which multiplier applies.
		if (other.gameObject.tag == hitTag) {
			Hideobject.SetActive(true);
		}
		// All four spell tags deal the fixed spellDamage.
		if (other.gameObject.tag == "SpellDeath") {
			lessTheHealth(spellDamage);
		}
		if (other.gameObject.tag == "SpellLightning") {
			lessTheHealth(spellDamage);
		}
		if (other.gameObject.tag == "SpellHole") {
			lessTheHealth(spellDamage);
		}
		if (other.gameObject.tag == "SpellImpact") {
			lessTheHealth(spellDamage);
		}
		// isPoisoned prevents a second repeating tick while one is running; a new hit only
		// restarts the count and changes the damage.
		if (other.gameObject.tag == "poisonSphere") {
			poisonCycle = 5;
			// Spheres carry Projectile_BallTurret and sprays carry particleProjectile, so the
			// wrong component on a tagged collider would fail here.
			poisonDMG = other.GetComponent<Projectile_BallTurret>().damage;
			if(!isPoisoned)
				InvokeRepeating("poisonMinion",0,1);
		}
		if (other.gameObject.tag == "PoisonSpray") {
			poisonCycle = 5;
			poisonDMG = other.GetComponent<particleProjectile>().damage;
			if(!isPoisoned)
				InvokeRepeating("poisonMinion",0,1);
		}
		if (other.gameObject.tag == "GatlingFire") {
			lessTheHealth(other.GetComponent<particleProjectile>().damage*classicDMGMod);
		}
		if (other.gameObject.tag == "MachinegunFire") {
			lessTheHealth(other.GetComponent<particleProjectile>().damage*classicDMGMod);
		}
		if (other.gameObject.tag == "FireBreath") {
			fireCycle = 5;
			fireDMG = other.GetComponent<particleProjectile>().damage;
			if(!isFired)
				InvokeRepeating("fireMinion",0,1);
		}
		if (other.gameObject.tag == "fireSphere") {
			fireCycle = 5;
			fireDMG = other.GetComponent<Projectile_BallTurret>().damage;
			if(!isFired)
				InvokeRepeating("fireMinion",0,1);
		}
		if (other.gameObject.tag == "LightingSphere") {
			lessTheHealth(other.GetComponent<Projectile_BallTurret>().damage*elementalDMGMod);
		}
		if (other.gameObject.tag == "CanonFire") {
			lessTheHealth(other.GetComponent<particleProjectile>().damage*elementalDMGMod);
		}
		if (other.gameObject.tag == "MortarFire") {
			lessTheHealth(other.GetComponent<particleProjectile>().damage*elementalDMGMod);
		}
		if (other.gameObject.tag == "Arrow") {
			lessTheHealth(other.GetComponent<Projectile_BallTurret>().damage*magicDMGMod);
		}
		// Deals direct damage, then starts the freeze. Unlike poison and fire, a new ice hit does
		// not reset freezeCycle.
		if (other.gameObject.tag == "IceProjectile") {
			lessTheHealth(other.GetComponent<Projectile_BallTurret>().damage*elementalDMGMod);
			if(!isFrozen)
				InvokeRepeating("freezeMinion",0,1);
		}
		if (other.gameObject.tag == "GausShot") {
			lessTheHealth(other.GetComponent<Projectile_BallTurret>().damage*magicDMGMod);
		}
		if (other.gameObject.tag == "EletricBolt") {
			lessTheHealth(other.GetComponent<particleProjectile>().damage*elementalDMGMod);
		}
	}

	/// <summary>
	/// Because of the dead check, Hideobject stays visible after death.
	/// </summary>
	void OnTriggerExit(Collider other){
		if (other.gameObject.tag == hitTag && !dead) {
			Hideobject.SetActive(false);
		}
	}

	/// <summary>
	/// Example: fireDMG 10 on heavyArmor does 10×1.5 = 15 per tick, or 75 over five ticks. After
	/// the fifth tick it cancels itself and resets its count.
	/// </summary>
	void fireMinion(){
		if (this.dead) {
			return;
		}
		fireCycle--;
		if (!isFired) {
			isFired = true;
		}
		// The effect is only switched on from quality level 2; switching it off at the end happens
		// at any level.
		if (kvalita >= 2 && !particleEffect [1].activeSelf) {
			particleEffect[1].SetActive(true);
		}
		lessTheHealth(fireDMG*elementalDMGMod);
		if (fireCycle <= 0) {
			particleEffect[1].SetActive(false);
			CancelInvoke("fireMinion");
			isFired = false;
			fireCycle = 5;
		}
	}

	void freezeMinion(){
		if (this.dead) {
			return;
		}
		// The slow is 20 percent and applied once per freeze; slowFactor is cleared when it ends.
		if (slowFactor == 0) {
			slowFactor = 1;
			// Example: moveSpeed 5 becomes 4. slowFactor keeps later ticks from applying the slow
			// again.
			if(splineM != null)	splineM.ChangeSpeed(0.8f*moveSpeed);
			else transform.parent.GetComponent<SWS.splineMove>().ChangeSpeed(0.8f*moveSpeed);
		}
		freezeCycle--;
		if (!isFrozen) {
			isFrozen = true;
		}
		if (kvalita >= 2 && !particleEffect [2].activeSelf) {
			particleEffect[2].SetActive(true);
		}
		// After five ticks the original moveSpeed is restored and the slow flag is cleared.
		if (freezeCycle <= 0) {
			particleEffect[2].SetActive(false);
			CancelInvoke("freezeMinion");
			isFrozen = false;
			freezeCycle = 5;
			slowFactor = 0;
			if(splineM != null)	splineM.ChangeSpeed(moveSpeed);
			else transform.parent.GetComponent<SWS.splineMove>().ChangeSpeed(moveSpeed);
		}
	}

	/// <summary>
	/// Example: poisonDMG 10 on unarmored does 10×1.5 = 15 per tick.
	/// </summary>
	void poisonMinion(){
		if (this.dead) {
			return;
		}
		poisonCycle--;
		if (!isPoisoned) {
			isPoisoned = true;
		}
		if (kvalita >= 2 && !particleEffect [0].activeSelf) {
			particleEffect[0].SetActive(true);
		}
		lessTheHealth(poisonDMG*poisonDMGMod);
		if (poisonCycle <= 0) {
			particleEffect[0].SetActive(false);
			CancelInvoke("poisonMinion");
			isPoisoned = false;
			poisonCycle = 5;
		}
	}

	void lessTheHealth(float value){
		// Not clamped, so health can drop below zero.
		currentHealth = currentHealth - value;
		// Adds one hundredth of each hit, so 300 damage adds 3.
		PlayerPrefs.SetFloat("damageDone",PlayerPrefs.GetFloat("damageDone") + value*0.01f); //Value metric
		// Before setSlider has run the bar is not known yet; setSlider brings it up to date.
		if(sliderParent != null)
		{
			// The slider is looked up again on every hit and kept for disableSlider.
			slider = sliderParent.GetComponentInChildren<UISlider>();
			sliderParent.GetComponent<cacheSliderValue>().sliderValue = currentHealth / maxHealth;
			if(slider != null)
			{
				slider.value = currentHealth / maxHealth;
				slider.alpha = 1;
				// The bar fades three seconds after the last hit.
				CancelInvoke("disableSlider");
				Invoke("disableSlider",3f);
			}
		}
		// The dead flag means damage can trigger Die only once.
		if (currentHealth <= 0 && !dead) {
			Die(false);
		}
	}

	/// <summary>
	/// Runs 3 s after the most recent hit, because each hit restarts the timer.
	/// </summary>
	void disableSlider(){
		if(slider != null)
		{
			slider.alpha = 0;
		}
		
	}
	/// <summary>
	/// Public, so it can also be called from outside; endPath is passed on to the wave script.
	/// </summary>
	public void Die(bool endPath){
		dead = true;
		foreach(GameObject go in currentMeshes)
		{
			go.SetActive(false);
		}
		foreach(GameObject pe in particleEffect)
		{
			pe.SetActive(false);
		}
		Hideobject.SetActive(true);
		// Moves the trigger box far below the body, so the corpse stops overlapping projectiles
		// and areas while it stays in the scene.
		GetComponent<BoxCollider>().center = new Vector3(0f,-5000f,0f);
		GetComponent<AudioSource>().Play();

		// The first matching prefix wins. A name that matches none plays no animation, and GOLEM
		// shows specialDead instead.
		if (gameObject.name.StartsWith("GOLEM")){
			specialDead.SetActive(true);
		}else if (gameObject.name.StartsWith("Demon")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("groundedWhipDeath");
		}else if (gameObject.name.StartsWith("EVIL")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("death");
		}else if (gameObject.name.StartsWith("Arach")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("deathNormal");
		}else if (gameObject.name.StartsWith("GIANT_RAT")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("death");
		}else if (gameObject.name.StartsWith("GIANT_VIPER")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("death");
		}else if (gameObject.name.StartsWith("STANDARD_WOLF")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("death");
		}else if (gameObject.name.StartsWith("DRAGONIDE")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("deathUnarmed");
		}else if (gameObject.name.StartsWith("HYDRA")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("death");
		}else if (gameObject.name.StartsWith("lizard_warrior")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("death");
		}else if (gameObject.name.StartsWith("MOUNTAIN DRAGON FULL")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("4legDeath_GoAsleep");
		}else if (gameObject.name.StartsWith("wyvern")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("FallLoopToDeathHitTheGround");
		}else if (gameObject.name.StartsWith("GHOUL")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("death2");
		}else if (gameObject.name.StartsWith("MUMMY")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("death");
		}else if (gameObject.name.StartsWith("skeleton_knight")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("back_projection_normal");
		}else if (gameObject.name.StartsWith("UNDEAD")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("UnarmedDeathFront");
		}else if (gameObject.name.StartsWith("VAMPIRE")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("death");
		}else if (gameObject.name.StartsWith("CYCLOP")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("death");
		}else if (gameObject.name.StartsWith("GOBLIN")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("shieldDeath");
		}else if (gameObject.name.StartsWith("KOBOLD")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("deathWeapon");
		}else if (gameObject.name.StartsWith("ogre")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("normalDeath");
		}else if (gameObject.name.StartsWith("ORC")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("death");
		}else if (gameObject.name.StartsWith("TROLL")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("deathNormal");
		}else if (gameObject.name.StartsWith("CHIMERA")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("2LegsDeath");
		}else if (gameObject.name.StartsWith("GRIFFON")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("deathHitTheGround");
		}else if (gameObject.name.StartsWith("HARPY")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("deathHiTheGround");
		}else if (gameObject.name.StartsWith("MANTICORA")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("death_B");
		}else if (gameObject.name.StartsWith("WEREWOLF")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("death");
		}else if (gameObject.name.StartsWith("TREE_ENT")){
			if (GetComponentInChildren<Animation>() != null)GetComponentInChildren<Animation>().Play("death");
		}
		 

		if (endPath) {
			waveScript.lowerTheCurrentCounter(true);
		} else {
			waveScript.lowerTheCurrentCounter(false);
		}

		if(splineM!= null)
			splineM.Stop();
		else 
	 		transform.parent.GetComponent<SWS.splineMove>().Stop();
		
		// Destruction waits deadAnimationLenght seconds, and the rest of this method still runs
		// now.
		Destroy(this.gameObject, deadAnimationLenght);

		GameObject droppedGold = null;
		// For these three types the gold is spawned 4.7 lower and the body is moved down 4.7, and
		// GRIFFON a further 5.7, 10.4 in total.
		if (gameObject.name.StartsWith("wyvern")||gameObject.name.StartsWith("HARPY")||gameObject.name.StartsWith("GRIFFON")) {
			droppedGold = Instantiate(moneyPrefab,transform.position-new Vector3(0f,4.7f,0f), Quaternion.Euler(-90f,0f,0f)) as GameObject;
			transform.position -= new Vector3(0f,4.7f,0f);
			if(gameObject.name.StartsWith("GRIFFON"))
				transform.position -= new Vector3(0f,5.7f,0f);
		} else {
			droppedGold = Instantiate(moneyPrefab,transform.position, Quaternion.Euler(-90f,0f,0f)) as GameObject;
		}
			
		// The gold prefab needs a gold component, and it receives this unit's full money value.
		droppedGold.GetComponent<gold> ().money = this.money;
	}

}
