/*
 * Drives one animated creature: Update turns keyboard and mouse input (only when AI is false) into
 * Animator integer parameters, moves the transform by hand according to the Animator's current or
 * next state, and plays one-shot sounds at fixed points of the current clip. LateUpdate then
 * layers procedural bends onto the spine, neck, head and tail bones, keeps the Rigidbody from
 * moving the body, snaps the body to the ground below, and reapplies skins, LOD, scale and mass.
 * The two methods share state through fields. ang is the per-frame turn step, set by input and by
 * slope correction, and it also feeds balance. velZ is the speed kept between frames. soundplayed
 * is a latch that stops a sound cue from repeating. Awake must find every bone first, because
 * LateUpdate dereferences them all without checks.
 */
using UnityEngine;

public class pachy_cs: MonoBehaviour {
	/// <summary>
	/// Bone transforms found by hierarchy path in Awake; if a path does not match the model, the
	/// field stays null and LateUpdate fails on it.
	/// </summary>
	Transform Spine0, Spine1, Spine2, Neck0, Neck1, Neck2, Head, Tail1, Tail2, Tail3, Tail4, Tail5, Tail6;
	
	/// <summary>
	/// spineYaw and spinePitch are mouse-look offsets in degrees, ang is the yaw step applied each
	/// frame while moving, and balance is a smoothed lean derived from ang. velZ is a per-frame
	/// distance, multiplied by scale and anim.speed and passed to Translate without Time.deltaTime.
	/// </summary>
	float spineYaw, spinePitch, spineRoll, balance, ang, velZ;
	
	public AudioClip Medstep, Medsplash, Sniff2, Chew, Idleherb, Pachy1, Pachy2, Pachy3, Pachy4;
	/// <summary>
	/// Index of the current frame within one loop of the current clip, from 0 to 30, recomputed
	/// each Update and compared against sound cue points.
	/// </summary>
	float animcount;
	/// <summary>
	/// reset blocks mouse look in certain states, soundplayed latches a cue until animcount leaves
	/// its frame, onwater follows the "Water" trigger, and isdead stops the death cues once that
	/// clip has passed frame 25.
	/// </summary>
	bool reset, soundplayed, onwater, isdead;
	/// <summary>
	/// Indexed by the hash codes of BodySkin and EyesSkin, so each array needs an entry for every
	/// value those enums produce.
	/// </summary>
	public Texture[] skin, eyes;
	
	[HeaderAttribute("---------------------------------------")]
	
	public float Health = 100.0f;
	/// <summary>
	/// One value drives localScale, the movement distance per frame and the Rigidbody mass.
	/// </summary>
	public float scale = 0.25f;
	public lodselect LodLevel = lodselect.Auto;
	Animator anim;
	AudioSource source;
	SkinnedMeshRenderer[] rend;
	LODGroup lods;
	Rigidbody rg;
	public skinselect BodySkin;
	public eyesselect EyesSkin;
	[HideInInspector]public string infos;
	public bool AI;
	/// <summary>
	/// Each skinned renderer needs at least two materials: index 0 takes the body texture and index
	/// 1 the eye texture.
	/// </summary>
	void  Awake (){
		Tail1 = transform.Find("Pachy/root/tail0/tail1");
		Tail2 = transform.Find("Pachy/root/tail0/tail1/tail2");
		Tail3 = transform.Find("Pachy/root/tail0/tail1/tail2/tail3");
		Tail4 = transform.Find("Pachy/root/tail0/tail1/tail2/tail3/tail4");
		Tail5 = transform.Find("Pachy/root/tail0/tail1/tail2/tail3/tail4/tail5");
		Tail6 = transform.Find("Pachy/root/tail0/tail1/tail2/tail3/tail4/tail5/tail6");
		
		Spine0 = transform.Find("Pachy/root/spine0");
		Spine1 = transform.Find("Pachy/root/spine0/spine1");
		Spine2 = transform.Find("Pachy/root/spine0/spine1/spine2");
		Neck0 = transform.Find("Pachy/root/spine0/spine1/spine2/spine3/neck0");
		Neck1 = transform.Find("Pachy/root/spine0/spine1/spine2/spine3/neck0/neck1");
		Neck2 = transform.Find("Pachy/root/spine0/spine1/spine2/spine3/neck0/neck1/neck2");   
		Head = transform.Find("Pachy/root/spine0/spine1/spine2/spine3/neck0/neck1/neck2/head");
		source = GetComponent<AudioSource>();
		anim = GetComponent<Animator>();
		lods = GetComponent<LODGroup>();
		rend = GetComponentsInChildren<SkinnedMeshRenderer>();
		rg = GetComponent<Rigidbody>();
		foreach(SkinnedMeshRenderer re in rend){
			re.materials[0].mainTexture = skin[BodySkin.GetHashCode()];
			re.materials[1].mainTexture = eyes[EyesSkin.GetHashCode()];
		}
		transform.localScale = new Vector3(scale, scale, scale);
	}

	/// <summary>
	/// The check matches the collider's object name exactly. Slowing the Animator to 0.75 also
	/// slows movement, since every Translate multiplies by anim.speed: running at velZ 0.5 with
	/// scale 0.25 moves 0.125 per frame on land and 0.09375 in water.
	/// </summary>
	void OnTriggerStay(Collider coll) {
		if(coll.transform.name == "Water"){
			anim.speed= 0.75f;
			onwater = true;
		}
	}
	/// <summary>
	/// Restores normal speed only when leaving an object named exactly "Water".
	/// </summary>
	void OnTriggerExit(Collider coll) {
		if(coll.transform.name == "Water"){
			anim.speed = 1;
			onwater = false;
		}
	}
	void  Update (){
		if(!AI){
			// Only one State value is set per frame, in this priority: Shift+W (2), W (1), S (-1),
			// A (4), D (-4), otherwise 0. So holding S with A gives -1.
			if(Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.W)){
				anim.SetInteger("State",2);
			}else if(Input.GetKey(KeyCode.W)){
				anim.SetInteger("State",1);
			}else if(Input.GetKey(KeyCode.S)){
				anim.SetInteger("State",-1);
			}else if(Input.GetKey(KeyCode.A)){
				anim.SetInteger("State",4);
			}else if(Input.GetKey(KeyCode.D)){
				anim.SetInteger("State",-4);
			}else{
				anim.SetInteger("State",0);
			}
			// Steering builds only while velZ is nonzero, easing 5% per frame toward ±2. From
			// rest, A gives ang -0.1, then -0.195, and so on. Releasing the key eases ang back
			// toward 0.
			if(Input.GetKey(KeyCode.A) && velZ !=0){
				ang = Mathf.Lerp(ang, -2, 0.05f);
			}else if(Input.GetKey(KeyCode.D) && velZ !=0){
				ang = Mathf.Lerp(ang, 2, 0.05f);
			}else{
				ang = Mathf.Lerp(ang, 0, 0.05f);
			}
			if(Input.GetKey(KeyCode.Mouse0)){
				anim.SetInteger("Attack",1);
			}else{
				anim.SetInteger("Attack",0);
			}
			
			// E shares Idle value 3 with Alpha3, and Alpha7 maps to -1; lower number keys win when
			// several are held.
			if(Input.GetKey(KeyCode.Alpha1)){
				anim.SetInteger("Idle",1);
			}else if(Input.GetKey(KeyCode.Alpha2)){
				anim.SetInteger("Idle",2);
			}else if(Input.GetKey(KeyCode.Alpha3) || Input.GetKey(KeyCode.E)){
				anim.SetInteger("Idle",3);
			}else if(Input.GetKey(KeyCode.Alpha4)){
				anim.SetInteger("Idle",4);
			}else if(Input.GetKey(KeyCode.Alpha5)){
				anim.SetInteger("Idle",5);
			}else if(Input.GetKey(KeyCode.Alpha6)){
				anim.SetInteger("Idle",6);
			}else if(Input.GetKey(KeyCode.Alpha7)){
				anim.SetInteger("Idle",-1);
			}else{
				anim.SetInteger("Idle",0);
			}
			
			// While the right mouse button is held and reset is false, the raw mouse axes
			// accumulate into the look offsets; otherwise they decay 5% per frame toward 0.
			// Clamping happens later, in LateUpdate.
			if(Input.GetKey(KeyCode.Mouse1) && !reset){
				spineYaw += Input.GetAxis("Mouse X")*1;
				spinePitch += -Input.GetAxis("Mouse Y")*1;
			}else{
				spineYaw = Mathf.Lerp(spineYaw, 0, 0.05f);
				spinePitch = Mathf.Lerp(spinePitch, 0, 0.05f);
			}
			// These four states set reset, which stops new mouse-look input until the Animator
			// leaves them.
			if(anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|EatC") ||
			   anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|Die") ||
			   anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|SleepLoop") ||
			   anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|StandC")){
				reset = true;
			}else{
				reset = false;
			}
		}
		// Movement checks the next state as well as the current one, so motion starts during a
		// blend. Going forward, velZ steps toward 0.2 by 1 per second. Turning is skipped while
		// blending to StandA, and velZ drops to 0 once the clip passes 90%.
		if(anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|Walk") || 
		   anim.GetNextAnimatorStateInfo(0).IsName("Pachy|Walk") || 
		   anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|WalkGrowl") || 
		   anim.GetNextAnimatorStateInfo(0).IsName("Pachy|WalkGrowl")){
			if(!anim.GetNextAnimatorStateInfo(0).IsName("Pachy|StandA")){
				transform.rotation *= Quaternion.AngleAxis(ang, Vector3.up);
			}
			if(velZ < 0.2f){
				velZ += Time.deltaTime*1;
			}else if(velZ > 0.2f){
				velZ -= Time.deltaTime*1;
			}
			if(anim.GetNextAnimatorStateInfo(0).IsName("Pachy|StandA")){
				if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9){
					velZ = 0;
				}
			}
			transform.Translate(0, 0, velZ*scale*anim.speed);
		}else if(anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|Walk-") || 
		         anim.GetNextAnimatorStateInfo(0).IsName("Pachy|Walk-") ||
		         anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|WalkGrowl-") ||
		         anim.GetNextAnimatorStateInfo(0).IsName("Pachy|WalkGrowl-")){
			// The backward case turns about the downward axis, so the same ang steers the opposite
			// way. velZ falls toward -0.175 at 0.5 per second.
			if(!anim.GetNextAnimatorStateInfo(0).IsName("Pachy|StandA")){
				transform.rotation *= Quaternion.AngleAxis(ang, new Vector3(0,-1,0));
			}
			if(velZ > -0.175f){
				velZ -= Time.deltaTime*0.5f;
			}
			if(anim.GetNextAnimatorStateInfo(0).IsName("Pachy|StandA")){
				if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9){
					velZ = 0;
				}
			}
			transform.Translate(0, 0, velZ*scale*anim.speed);
		}else if(anim.GetNextAnimatorStateInfo(0).IsName("Pachy|Step1Attack") || 
		         anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|Step1Attack") ||
		         anim.GetNextAnimatorStateInfo(0).IsName("Pachy|Step2Attack") ||
		         anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|Step2Attack")){
			// Attack steps speed up to 0.5 at 1.5 per second and stop dead once normalizedTime
			// passes 0.6.
			if(velZ < 0.5f){
				velZ += Time.deltaTime*1.5f;
			}
			if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.6){
				velZ = 0;
			}
			transform.Translate(0, 0, velZ*scale*anim.speed);
		}else if(anim.GetNextAnimatorStateInfo(0).IsName("Pachy|Strafe+") || 
		         anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|Strafe+")){
			// Strafing sets velZ to a fixed 0.01 and moves sideways: Strafe+ moves toward local -x
			// and Strafe- toward +x. Because velZ is then nonzero, A and D keep changing ang.
			velZ = 0.01f;
			transform.rotation *= Quaternion.AngleAxis(ang, Vector3.up);
			transform.Translate(-velZ*scale*anim.speed, 0, 0);
		}else if(anim.GetNextAnimatorStateInfo(0).IsName("Pachy|Strafe-") ||
		anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|Strafe-")){
			velZ = 0.01f;
			transform.rotation *= Quaternion.AngleAxis(ang, Vector3.up);
			transform.Translate(velZ*scale*anim.speed, 0, 0);
		}else if(anim.GetNextAnimatorStateInfo(0).IsName("Pachy|Run") || 
		         anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|Run") || 
		         anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|RunAttack") || 
		         anim.GetNextAnimatorStateInfo(0).IsName("Pachy|RunAttack") || 
		         anim.GetNextAnimatorStateInfo(0).IsName("Pachy|RunGrowl") || 
		         anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|RunGrowl")){
			// Running speeds up at 2 per second toward 0.5. In RunAttack past 40% of the clip, a
			// 2.25-per-second slowdown is also applied, so below 0.5 the net change is -0.25 per
			// second.
			transform.rotation *= Quaternion.AngleAxis(ang, Vector3.up);
			if(anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|RunAttack")){
				if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.4 && velZ >0){
					velZ -= Time.deltaTime*2.25f;
				}
			}
			if(velZ < 0.5f){
				velZ += Time.deltaTime*2;
			}
			transform.Translate(0, 0, velZ*scale*anim.speed);
		}else if(anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|StandA") ||
		         anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|StandA")){
			// Standing clears the speed kept from earlier motion.
			velZ = 0;
			transform.Translate(0, 0, velZ*scale*anim.speed);
		}
		
		// Keeps only the fraction of the current loop, forced to 0 during any transition, then
		// scaled to 30 steps. For example, normalizedTime 2.5 gives 0.5 and then 15. Rounding can
		// hold one value for several frames.
		animcount = anim.GetCurrentAnimatorStateInfo(0).normalizedTime %1;
		
		if(anim.GetAnimatorTransitionInfo(0).normalizedTime != 0){
			animcount = 0;
		}
		
		animcount = Mathf.Round(animcount*30);
		// Each cue plays when animcount reaches its frame and the latch is clear, then sets the
		// latch; leaving that frame clears it. This way a frame that lasts several Updates still
		// plays its sound only once.
		if(anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|StandB")){
			if(animcount == 5 && !soundplayed){
				source.pitch = Random.Range(1.0f, 1.25f);
				source.PlayOneShot(Pachy1, 1);
				soundplayed = true;
			}else if(animcount != 5){
				soundplayed = false;
			}
			
		}else if(anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|StandC")){
			if(animcount == 2 && !soundplayed){
				source.pitch = Random.Range(1.0f, 1.25f);
				source.PlayOneShot(Sniff2, 0.5f);
				soundplayed = true;
			}else if(animcount != 2){
				soundplayed = false;
			}
			
		}else if(anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|StandD")){
			if(animcount == 3 && !soundplayed){
				source.pitch = Random.Range(1.0f, 1.25f);
				source.PlayOneShot(Pachy2, 1);
				soundplayed = true;
			}else if(animcount != 3){
				soundplayed = false;
			}
			
		}else if(anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|EatA")){
			if(animcount == 15 && !soundplayed){
				source.pitch = Random.Range(1.0f, 1.25f);
				source.PlayOneShot(Chew, 0.5f);
				soundplayed = true;
			}else if(animcount != 15){
				soundplayed = false;
			}
			
		}else if(anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|EatB")){
			// Three chew points share the one latch, which is cleared only between them.
			if(animcount == 8 || animcount == 16 || animcount == 24){
				if(!soundplayed){
					source.pitch = Random.Range(1.0f, 1.25f);
					source.PlayOneShot(Chew, 0.5f);
					soundplayed = true;
				}
			}
			if(animcount != 8 && animcount != 16 && animcount != 24){
				soundplayed = false;
			}
		}else if(anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|SleepLoop")){
			if(animcount == 15 && !soundplayed){
				source.pitch = Random.Range(1.0f, 1.25f);
				source.PlayOneShot(Idleherb, 0.25f);
				soundplayed = true;
			}else if(animcount != 15){
				soundplayed = false;
			}
			
		}else if(anim.GetNextAnimatorStateInfo(0).IsName("Pachy|StandAttack")){
			// Attack cues test the next state; animcount is 0 during a transition, so the growl
			// fires once when the blend begins.
			if(animcount == 0 && !soundplayed){
				source.pitch = Random.Range(1.0f, 1.25f);
				source.PlayOneShot(Pachy4, 1);
				soundplayed = true;
			}else if(animcount != 0){
				soundplayed = false;
			}
		}else if(anim.GetNextAnimatorStateInfo(0).IsName("Pachy|RunAttack")){
			if(animcount == 0 && !soundplayed){
				source.pitch = Random.Range(1.0f, 1.25f);
				source.PlayOneShot(Pachy3, 1);
				soundplayed = true;
			}else if(animcount != 0){
				soundplayed = false;
			}
		}else if(anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|Walk") || 
		         anim.GetNextAnimatorStateInfo(0).IsName("Pachy|Walk") || 
		         anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|Run") || 
		         anim.GetNextAnimatorStateInfo(0).IsName("Pachy|Run") || 
		         anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|RunGrowl") || 
		         anim.GetNextAnimatorStateInfo(0).IsName("Pachy|RunGrowl") || 
		         anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|WalkGrowl") || 
		         anim.GetNextAnimatorStateInfo(0).IsName("Pachy|WalkGrowl") || 
		         anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|RunAttack") || 
		         anim.GetNextAnimatorStateInfo(0).IsName("Pachy|RunAttack") || 
		         anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|RunGrowl") || 
		         anim.GetNextAnimatorStateInfo(0).IsName("Pachy|RunGrowl")){
			
			// Footsteps fall at frames 1 and 15, with a splash instead while in water. The growl
			// states add a roar on frame 1. Pitch is randomized only on frame 15, so frame 1 keeps
			// whatever pitch was last set.
			if(animcount == 1 && !soundplayed){
				source.PlayOneShot(onwater ? Medsplash : Medstep, 0.5f);
				if(anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|WalkGrowl")){
					source.PlayOneShot(Pachy1, 0.5f);
				}else if(anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|RunGrowl")){
					source.PlayOneShot(Pachy4, 1);
				}
				soundplayed = true;
			}else if(animcount == 15 && !soundplayed){
				source.pitch = Random.Range(1.0f, 1.25f);
				source.PlayOneShot(onwater ? Medsplash : Medstep, 0.5f);
				soundplayed = true;
			}else if(animcount != 1 && animcount != 15){
				soundplayed = false;
			}
		}else if(anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|Walk-") || 
		         anim.GetNextAnimatorStateInfo(0).IsName("Pachy|Walk-") || 
		         anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|WalkGrowl-") ||
		         anim.GetNextAnimatorStateInfo(0).IsName("Pachy|WalkGrowl-")){
			// Backward WalkGrowl- adds a roar at frame 3; backward steps fall at frames 10 and 25.
			if(anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|WalkGrowl-")){
				if(animcount == 3 && !soundplayed){
					source.PlayOneShot(Pachy1, 1);
					soundplayed = true;
				}
			}
			if(animcount == 10 && !soundplayed){
				source.PlayOneShot(onwater ? Medsplash : Medstep, 0.5f);
				soundplayed = true;
			}else if(animcount == 25 && !soundplayed){
				source.pitch = Random.Range(1.0f, 1.25f);
				source.PlayOneShot(onwater ? Medsplash : Medstep, 0.5f);
				soundplayed = true;
			}else if(animcount != 10 && animcount != 25){
				soundplayed = false;
			}
		}else if(anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|Strafe+") || 
		         anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|Strafe-")){
			// Strafe steps at frames 13 and 25 at quarter volume.
			if(animcount == 13 && !soundplayed){
				source.pitch = Random.Range(1.0f, 1.25f);
				source.PlayOneShot(onwater ? Medsplash : Medstep, 0.25f);
				soundplayed = true;
			}else if(animcount == 25 && !soundplayed){
				source.pitch = Random.Range(1.0f, 1.25f);
				source.PlayOneShot(onwater ? Medsplash : Medstep, 0.25f);
				soundplayed = true;
			}else if(animcount != 13 && animcount != 25){
				soundplayed = false;
			}
		}else{
			// The death cues play a cry at frame 0 and a thud at frame 25; past frame 25, isdead
			// stays set until Rise clears it, so a looping Die clip does not replay them.
			if(!isdead && anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|Die")){
				if(animcount == 0 && !soundplayed){
					source.pitch = Random.Range(1.0f, 1.2f);
					source.PlayOneShot(Pachy1, 1);
					soundplayed = true;
				}else if(animcount == 25 && !soundplayed){
					source.pitch = Random.Range(0.9f, 0.9f);
					source.PlayOneShot(onwater ? Medsplash : Medstep, 1);
					soundplayed = true;
				}else if(animcount != 0 && animcount != 25){
					soundplayed = false;
				}
				if(animcount>25){
					isdead = true;
				}
			}else{
				if(anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|Rise")){
					isdead = false;
					if(animcount == 2 && !soundplayed){
						source.pitch = Random.Range(0.75f, 0.75f);
						source.PlayOneShot(Pachy4, 1);
						soundplayed = true;
					}else if(animcount != 2){
						soundplayed = false;
					}
				}
			}
		}
	}
	/// <summary>
	/// Runs after the Animator has posed the bones, so multiplying each bone's rotation adds the
	/// look and lean offsets on top of that frame's pose.
	/// </summary>
	void  LateUpdate (){
		// The roll is computed from the values before clamping: yaw 25 and pitch 12 give 300 / 24
		// = 12.5 degrees.
		spineRoll = (spineYaw*spinePitch)/24;
		// balance eases toward eight times ang, so at the full ±2 steer it approaches ±16 degrees.
		balance = Mathf.Lerp(balance, ang*8, 0.05f);
		// Stores the clamped values, so held mouse input cannot build past ±25 yaw or ±12 pitch.
		spineYaw = Mathf.Clamp(spineYaw, -25, 25);
		spinePitch = Mathf.Clamp(spinePitch, -12, 12);
		Spine0.transform.rotation *= Quaternion.Euler(-spinePitch, 0, 0);
		Spine1.transform.rotation *= Quaternion.Euler(-spinePitch, 0, -spineYaw-balance);
		Spine2.transform.rotation *= Quaternion.Euler(-spinePitch, 0, -spineYaw-balance);
		
		Neck0.transform.rotation *= Quaternion.Euler(-spinePitch, spineRoll, -spineYaw-balance);
		Neck1.transform.rotation *= Quaternion.Euler(-spinePitch, spineRoll, -spineYaw-balance);
		Neck2.transform.rotation *= Quaternion.Euler(-spinePitch, spineRoll, -spineYaw-balance);
		
		Head.transform.rotation *= Quaternion.Euler(-spinePitch, spineRoll, -spineYaw-balance);
		// Each of the six tail bones adds the same bend, so the tail tip curves by six times
		// balance relative to the root.
		Tail1.transform.rotation *= Quaternion.Euler(0, 0, balance);
		Tail2.transform.rotation *= Quaternion.Euler(0, 0, balance);
		Tail3.transform.rotation *= Quaternion.Euler(0, 0, balance);
		Tail4.transform.rotation *= Quaternion.Euler(0, 0, balance);
		Tail5.transform.rotation *= Quaternion.Euler(0, 0, balance);
		Tail6.transform.rotation *= Quaternion.Euler(0, 0, balance);
		// Physics goes kinematic during sleep, death and rise.
		if(	anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|StandToSleep") ||
		   	anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|SleepLoop") ||
		   	anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|StandToSleep-") ||
		    anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|Die") ||
		    anim.GetCurrentAnimatorStateInfo(0).IsName("Pachy|Rise")){
			rg.isKinematic = true;
		}else{
			rg.isKinematic = false;
		}
		// Velocity is cleared and rotation frozen every frame, so motion comes only from the
		// transform changes above.
		rg.velocity = Vector3.zero;
		rg.freezeRotation = true;
		rg.velocity = Vector3.zero;
		RaycastHit hit;
		// The ray starts one unit above the pivot along local up, points down, and hits only layer
		// 8 with no distance limit. Lerp with t = 1 snaps height to the hit exactly, while
		// rotation eases 2.5% toward the surface normal, keeping the right axis.
		int layermask = 1 << 8;
		if(Physics.Raycast(transform.position + transform.up, -transform.up, out hit, Mathf.Infinity, layermask)){
			transform.position = new Vector3(transform.position.x, Mathf.Lerp(transform.position.y, hit.point.y, 1), transform.position.z);
			transform.rotation = Quaternion.Lerp(transform.rotation,  Quaternion.LookRotation(Vector3.Cross(transform.right, hit.normal), hit.normal), 0.025f);
			float XZset = 0;
			float Xset = 0;
			// On slopes tilted more than 10 degrees about x or z, the body is pushed along the
			// slope and steered. For example, eulerAngles.x of 20 gives DeltaAngle -20, and with
			// deltaTime 0.02, XZset = 0.08 forward.
			if(Mathf.DeltaAngle(transform.eulerAngles.x, 0) > 10 || Mathf.DeltaAngle(transform.eulerAngles.x, 0) < -10 || Mathf.DeltaAngle(transform.eulerAngles.z, 0) > 10 || Mathf.DeltaAngle(transform.eulerAngles.z, 0) < -10){
				XZset += Time.deltaTime * -(Mathf.DeltaAngle(transform.eulerAngles.x, 0)/5);
				Xset += Time.deltaTime * (Mathf.DeltaAngle(transform.eulerAngles.z, 0)/5);
				if(Xset > 0){
					ang = Mathf.Lerp(ang, 2, 0.025f);
				}else{
					ang = Mathf.Lerp(ang, -2, 0.025f);
				}
				transform.Translate(Xset, 0, XZset);
			}
		}
		// infos keeps the triangle count of the last visible renderer in the loop. Textures and
		// the forced LOD level are reapplied every frame, so inspector changes take effect while
		// running.
		foreach(SkinnedMeshRenderer re in rend){
			if(re.isVisible){
				infos = re.sharedMesh.triangles.Length/3 + " triangles";
			}
			re.materials[0].mainTexture = skin[BodySkin.GetHashCode()];
			re.materials[1].mainTexture = eyes[EyesSkin.GetHashCode()];
			lods.ForceLOD(LodLevel.GetHashCode());
		}
		// Mass follows scale: scale 0.25 gives a mass of 3.
		transform.localScale = new Vector3(scale, scale, scale);
		rg.mass = 12*scale;
	}
}
