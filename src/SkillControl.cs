/*
 * Drives per-pilot skills from a trigger collider that sits ahead of the hero. Update waits a
 * start delay. After it, Activator fires the timed skills for pilots 3, 4, 6 and 7 when the shared
 * cooldown cd is zero, and OnTriggerEnter fires the hit-based skills when obstacles enter the
 * collider. Timer counts cd and the short lockouts cd1 and cd8 down, and re-enables the collider
 * that several skill paths turn off. Coroutines undo animation, effect, material and beam state
 * after fixed delays.
 */
using UnityEngine;
using System.Collections;
using VacuumShaders.CurvedWorld;

public class SkillControl : MonoBehaviour
{	public static float[] skillCD = {5f,7.5f,9f,18f,13f,6f,3.5f,16f,2.25f};
	/// <summary>
	/// Snapshot taken once at class load, so Awake recomputes skillCD from the unmodified value
	/// each time instead of compounding earlier adjustments to the shared static array.
	/// </summary>
	static readonly float[] baseSkillCD = (float[])skillCD.Clone();
	public static int[] amountSkill = {1,2,2,1,2,1,1,1,5};
	public static int ninjaC = 1;
	public Material[] matt;
	public GameObject star;
	
	public GameObject[] bullet;
	public AudioClip[] grunt;
	public AudioClip[] skillSFX;
	public GameObject petSkillCD;
	private bool haveSkill = false;
	private int heroIndex;
	private Transform player;
	public static float petCD;
	public static float basePetCD;
	private Transform vrCam;
	public static float cd;					// skill: timer
	private int skillState;					// skill: state
	private float thisTime;
	private float cd1;
	private float cd8;
	public static int ult8C;
	private float aTime = 24f;
	private int orbCount = 0;
	private Vector3[] orbPos = new Vector3[4];
	private Material petMat;
	private bool beaming = false;
	private bool obsInRange;
	private int ultT = 0;
	
	void Awake(){
		vrCam = GameObject.FindWithTag("vrCam").transform;
		// Lengthens the current pilot's cooldown by 5% of its base per skill level below 5; e.g.
		// base 5 at level 3 gives 5 + 0.05*2*5 = 5.5, and level 5 leaves it at 5.
		skillCD[GameData.CurrentPilot] = baseSkillCD[GameData.CurrentPilot] + (0.05f*(5f-UserData.pilotdata[GameData.CurrentPilot].m_levelskill[1]) * baseSkillCD[GameData.CurrentPilot]);
	}
	void Start(){
		if(GameplayManager.skipFly){
			// aTime is the delay after Start before any skill can run; skipping the fly-in
			// shortens it from 24 to 3 seconds.
			aTime = 3f;
		}
		heroIndex = GameData.CurrentPilot;
		player = GameObject.FindWithTag("hero").transform;
		
		petCD = 0f;
		basePetCD = 5/(1 + (GameData.CurrentPet / 13));
		
		// Pilots 2, 8 and 7 stretch the trigger collider and push it forward; ninjaC holds hit
		// charges, and ult8C counts hits toward a bonus effect for pilots 8 and 5.
		if(heroIndex == 2)
		{
			transform.localPosition += new Vector3(0f,0f,25f);
			transform.localScale = new Vector3(0.25f,5f,75f);
		}
		else if(heroIndex == 8)
		{
			transform.localPosition += new Vector3(0f,0f,15f);
			transform.localScale = new Vector3(0.25f,5f,45f);
			ninjaC = 1;
			ult8C = 5;
		}
		else if(heroIndex == 1)
		{
			ninjaC = 2;
		}
		else if(heroIndex == 5)
		{
			ult8C = 2;
		}
		else if(heroIndex == 7){
			transform.localPosition += new Vector3(0f, 0f, 15f);
			transform.localScale = new Vector3(10f, 5f, 45f);
			GetComponent<Collider>().enabled = false;
			// Orb
			for(int a=0; a<4; a++)
			{
				// Saves the four orbs' rest positions so EndBeam can put them back after iTween
				// moves them.
				orbPos[a] = player.GetChild(5).GetChild(a).localPosition;
			}	
		}
		cd = 0f;
		thisTime = Time.time;
	}
	void Update(){
		petCD -= Time.deltaTime;
		if(PlayerStatus.isDie == false && PlayerControl.isDragControl<2)
		{
			if(Time.time>thisTime+aTime)
			{
				Activator();
				Timer();
			}
		}
	}
	void Timer(){
		// When cd runs out with no charge left, one charge is returned and cd restarts at once;
		// cd8 is the short lockout between hits.
		if(heroIndex == 8)
		{
			if(cd>0f)
			{
				cd -= Time.deltaTime;
				if(cd<0f){
					cd = 0f;
					GetComponent<Collider>().enabled = true;
					if(ninjaC<1)
					{
						cd = skillCD[heroIndex];
						ninjaC+=1;
					}
				}
			}
			if(cd8>0f)
			{
				cd8 -= Time.deltaTime;
				if(cd8<0f){
					cd8 = 0f;
					GetComponent<Collider>().enabled = true;
				}
			}
		}
		else if(heroIndex == 1)
		{ // GunTrail
			if(cd>0f)
			{
				cd -= Time.deltaTime;
				if(cd<0f){
					cd = 0f;
					GetComponent<Collider>().enabled = true;
					// If fewer than 2 charges remain when cd runs out, charges are refilled to 2
					// and cd starts again.
					if(ninjaC<2)
					{
						cd = skillCD[heroIndex];
						ninjaC=2;
					}
				}
			}
			if(cd1>0f)
			{
				cd1 -= Time.deltaTime;
				if(cd1<0f){
					cd1 = 0f;
					GetComponent<Collider>().enabled = true;
				}
			}
		}
		else
		{
			if(cd>0f)
			{
				// Countdown pauses while acoTime is nonzero, so pilot 6's skill, which sets
				// acoTime to 2, also holds its own cooldown.
				if(PlayerStatus.acoTime == 0f){
					cd -= Time.deltaTime;
				}
				if(heroIndex == 7){
					// Orbs light one at a time as cd falls below 12, 8, 4 and 0.5; orbCount gates
					// them so each plays once and in order.
					if(cd<12f && orbCount == 0)
					{
						player.GetChild(5).GetChild(0).gameObject.SetActive(true);
						orbCount+=1;
						player.GetChild(5).GetChild(0).GetComponent<AudioSource>().Play();
					}
					if(cd<8f && orbCount == 1)
					{
						player.GetChild(5).GetChild(1).gameObject.SetActive(true);
						player.GetChild(5).GetChild(1).GetComponent<AudioSource>().Play();
						orbCount+=1;
					}
					if(cd<4f && orbCount == 2)
					{
						player.GetChild(5).GetChild(2).gameObject.SetActive(true);
						orbCount+=1;
						player.GetChild(5).GetChild(2).GetComponent<AudioSource>().Play();
					}
					if(cd<0.5f && orbCount == 3)
					{
						player.GetChild(5).GetChild(3).gameObject.SetActive(true);
						orbCount+=1;
						player.GetChild(5).GetChild(3).GetComponent<AudioSource>().Play();
					}
				}
				// Clears cd and re-enables the trigger collider turned off by Shoot, PushObstacle,
				// NinjaUlt or EndBeam.
				if(cd<0f){
					cd = 0f;
					GetComponent<Collider>().enabled = true;
				}
			}
		}
	}
	public void Activator(){
		// Update calls this only when drag control is below 2; a public caller at 2 or more gets
		// cd cleared before the checks.
		if(PlayerControl.isDragControl >= 2)
		{
			cd = 0f;
		}
		if(heroIndex == 3) //C_WIND
		{
			if(cd<=0f){
				// Integer Random.Range excludes the upper bound, so this picks grunt[2] or
				// grunt[3].
				GetComponent<AudioSource>().PlayOneShot(grunt[Random.Range(2, 4)]);
				cd = skillCD[heroIndex];
				GameObject.FindWithTag("hero").transform.GetChild(1).GetComponent<Renderer>().material = matt[1];
				GameObject.FindWithTag("hero").transform.GetChild(2).GetComponent<Renderer>().material = matt[1];
				// The pet's current material is kept so WindWalk can restore it after 5 seconds;
				// the hero's parts go back to matt[0].
				petMat = GameObject.FindWithTag("pet").transform.GetChild(1).GetComponent<Renderer>().material;
				GameObject.FindWithTag("pet").transform.GetChild(1).GetComponent<Renderer>().material = matt[1];
				PlayerStatus.isShield = true;
				StartCoroutine(WindWalk(5f));
				player.GetComponent<Animation>().CrossFade(AnimationManager.atkAnimaton);
				StartCoroutine(EndAnim(1.35f));
				player.GetChild(4).gameObject.SetActive(true);
				StartCoroutine(EndEffect(5f));
				transform.GetChild(0).GetComponent<AudioSource>().PlayOneShot(skillSFX[heroIndex]);
				// EndSFX plays skillSFX[heroIndex + 10], so skillSFX needs an entry at index 13
				// for this pilot.
				StartCoroutine(EndSFX(4f));
			}
		}
		else if(heroIndex == 4) // H_MAGNET
		{
			// Also blocked while magnetTime is still positive.
			if(cd<=0f && PlayerStatus.magnetTime <= 0f){
				GetComponent<AudioSource>().PlayOneShot(grunt[Random.Range(2, 4)]);
				PlayerStatus.thiefTime = 1.5f;
				cd = skillCD[heroIndex];
				PlayerStatus.isMagnet = true;
				player.GetComponent<Animation>().CrossFade(AnimationManager.atkAnimaton);
				StartCoroutine(EndAnim(1.35f));
				player.GetChild(4).gameObject.SetActive(true);
				StartCoroutine(EndEffect(6f));
				transform.GetChild(0).GetComponent<AudioSource>().PlayOneShot(skillSFX[heroIndex]);
			}
		}
		else if(heroIndex == 6) // H_ACO
		{
			if(cd<=0f && PlayerStatus.acoTime == 0f){
				// Setting acoTime also stops Timer from counting cd down until acoTime returns to
				// 0.
				PlayerStatus.acoTime = 2f;
				cd = skillCD[heroIndex];
				player.GetComponent<Animation>().CrossFade(AnimationManager.atkAnimaton);
				StartCoroutine(EndAnim(1.35f));
				player.GetChild(4).gameObject.SetActive(true);
			}
		}
		else if(heroIndex == 7) // H_LASER
		{
			if(cd<=0f)
			{
				// Orbs drift 12 up and 12 forward in local space over 10 seconds; EndBeam snaps
				// them back at 6 seconds.
				iTween.MoveBy(player.GetChild(5).GetChild(0).gameObject,iTween.Hash("amount",new Vector3(0f,12,12),"time",10,"islocal",true));
				iTween.MoveBy(player.GetChild(5).GetChild(1).gameObject,iTween.Hash("amount",new Vector3(0f,12,12),"time",10,"islocal",true));
				iTween.MoveBy(player.GetChild(5).GetChild(2).gameObject,iTween.Hash("amount",new Vector3(0f,12,12),"time",10,"islocal",true));
				iTween.MoveBy(player.GetChild(5).GetChild(3).gameObject,iTween.Hash("amount",new Vector3(0f,12,12),"time",10,"islocal",true));
				GetComponent<Collider>().enabled = true;
				player.GetChild(4).gameObject.SetActive(true);
				GetComponent<AudioSource>().PlayOneShot(grunt[Random.Range(2, 4)]);
				transform.GetChild(0).GetComponent<AudioSource>().PlayOneShot(skillSFX[heroIndex]);
				cd = skillCD[heroIndex];
				player.GetComponent<Animation>().CrossFade(AnimationManager.atkAnimaton);
				StartCoroutine(EndAnim(1.35f));
				beaming = true;
				// Beaming spawns first after 0.5 s, then every 0.15 s while beaming stays true;
				// EndBeam clears it at 6 s, giving about 37 strikes.
				StartCoroutine(Beaming(0.5f));
				StartCoroutine(EndBeam(6f));
			}
		}
	}
	void OnTriggerEnter(Collider obj){
		if(PlayerControl.isDragControl < 2)
		{
			// For pilot 7, every obstacle inside the beam collider gets a bullet[2] at its x and z
			// and is removed by TurnStar 0.35 s later.
			if(heroIndex == 7 && obj.tag == "Obstacle")
			{
				Instantiate(bullet[2], new Vector3(obj.transform.position.x, SceneControl.upPos-4f, obj.transform.position.z), Quaternion.Euler(270f,0,0));
				StartCoroutine(TurnStar(0.35f, obj.gameObject));
			}
			
			
			else if(heroIndex != 7 && obj.tag == "Obstacle" && PlayerStatus.isDie == false  && obj.name != "Noxi" && obj.name != "obs9_1")
			{
			
				// Each hit uses a charge and sets a 0.5 s lockout, and the refill cooldown starts
				// only if none is running. Every fifth hit (ult8C from 5 down to 0) fires NinjaUlt
				// instead of a single Shoot.
				if(heroIndex == 8 && ninjaC>0 && cd8 <= 0f) //NI
				{
					ult8C -= 1;
					cd8 = 0.5f;
					if(cd==0){
						cd = skillCD[heroIndex];
					}
					ninjaC-=1;
					if(ult8C == 0){
						ult8C = 5;
						NinjaUlt();
					}else{
						Shoot();
					}
				}
				else if(heroIndex == 1 && ninjaC>0 && cd1 <= 0f) //GT
				{
					// Same charge scheme as pilot 8 with a 0.35 s lockout; hits push the obstacle
					// instead of shooting.
					cd1 = 0.35f;
					if(cd==0){
						cd = skillCD[heroIndex];
					}
					ninjaC-=1;
					if(obj.name == "obs5_1_sub"){
						// For obs5_1_sub the parent's Rigidbody is pushed, with no delay.
						StartCoroutine(PushObstacle( 0f, obj.transform.parent.GetComponent<Rigidbody>()));
					}else{
						StartCoroutine(PushObstacle( 0.1f, obj.GetComponent<Rigidbody>()));
					}
				}
				
				
				else if(heroIndex == 5 && cd<=0f) // T
				{
					// Pilot 5 acts only when cd is 0; ult8C starts at 2, so every second push also
					// runs Regen.
					if(cd==0){
						cd = skillCD[heroIndex];
					}
					ult8C -= 1;
					if(obj.name == "obs5_1_sub"){
						StartCoroutine(PushObstacle( 0f, obj.transform.parent.GetComponent<Rigidbody>()));
					}else{
						StartCoroutine(PushObstacle( 0.1f, obj.GetComponent<Rigidbody>()));
					}
					if(ult8C == 0){
						ult8C = 2;
						StartCoroutine(Regen(0.5f));
					}
				}
				else{ 
					// Other pilots only start their cooldown on contact; pilot 2 also shoots.
					if(cd <= 0f)
					{
						cd = skillCD[heroIndex];
						if(heroIndex==2)
						{
							Shoot();
						}
					}
				}
				// Blast pushes any obstacle touched while blastTime is positive, apart from the
				// pilot branches above.
				if(PlayerStatus.blastTime > 0f)
				{
					if(obj.name == "obs5_1_sub"){
						StartCoroutine(PushBlast( 0f, obj.transform.parent.GetComponent<Rigidbody>()));
					}else{
						StartCoroutine(PushBlast( 0f, obj.GetComponent<Rigidbody>()));
					}
				}
			}
		}
	}
	/// <summary>
	/// Makes the obstacle a dynamic body with gravity and turns off its collider and this one, so
	/// the contact is not handled again; after the delay it throws the obstacle forward and to a
	/// random side. Timer turns this collider back on.
	/// </summary>
	public IEnumerator PushObstacle(float time, Rigidbody rigid){
		if(heroIndex == 1)
		{
			GetComponent<AudioSource>().PlayOneShot(grunt[Random.Range(0, 2)]);
		}
		else if(heroIndex == 5)
		{
			GetComponent<AudioSource>().PlayOneShot(grunt[Random.Range(2, 4)]);
		}
		transform.GetChild(0).GetComponent<AudioSource>().PlayOneShot(skillSFX[heroIndex]);
		player.GetComponent<Animation>().CrossFade(AnimationManager.atkAnimaton);
		player.GetChild(4).gameObject.SetActive(true);
		StartCoroutine(EndAnim(0.35f));
		StartCoroutine(EndEffect(0.3f));
		rigid.isKinematic = false;
		rigid.useGravity = true;
		rigid.GetComponent<Collider>().enabled = false;
		GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds(time);
		// r becomes -1 or 1 to choose the side; force is (r, 1, 2) * 2000, e.g. (-2000, 2000,
		// 4000) for r = -1, with torque spinning toward the same side.
		int r = Random.Range(0, 2);
		if(r==0){
			r = -1;
		}
		rigid.AddForce((Vector3.right*r+Vector3.up+Vector3.forward*2)*2000f);
		rigid.AddTorque(Vector3.back*r*3000f);
	}
	/// <summary>
	/// Pilots 2 and 8 spawn a projectile destroyed after 2 s, and pilots 1 and 5 spawn bullet[3]
	/// for 0.5 s; grunts come from indices 0–1, except pilot 5 (2–3).
	/// </summary>
	public void Shoot(){
		if(heroIndex == 2 || heroIndex == 8)
		{
			GetComponent<AudioSource>().PlayOneShot(grunt[Random.Range(0, 2)]);
		}
		if(heroIndex == 1)
		{
			GetComponent<AudioSource>().PlayOneShot(grunt[Random.Range(0, 2)]);
		}
		else if(heroIndex == 5)
		{
			GetComponent<AudioSource>().PlayOneShot(grunt[Random.Range(2, 4)]);
		}
		GetComponent<Collider>().enabled = false;
		transform.GetChild(0).GetComponent<AudioSource>().PlayOneShot(skillSFX[heroIndex]);
		player.GetComponent<Animation>().CrossFade(AnimationManager.atkAnimaton);
		player.GetChild(4).gameObject.SetActive(true);
		StartCoroutine(EndAnim(0.35f));
		StartCoroutine(EndEffect(0.3f));
		if(heroIndex==2)
		{
			Destroy(Instantiate(bullet[0], player.position+new Vector3(0f,0f,0f), Quaternion.identity),2f);
		}else if(heroIndex==8)
		{
			Destroy(Instantiate(bullet[1], player.position+new Vector3(0f,0f,0f), Quaternion.identity),2f);
			
		}
		else if(heroIndex==1 || heroIndex==5)
		{
			Destroy(Instantiate(bullet[3], player.position+new Vector3(0f,0f,0f), Quaternion.identity),0.5f);
		}			
		// At loaded level index 7, a second projectile is spawned and a named clone is destroyed.
		if(Application.loadedLevel == 7)
		{
			if(heroIndex == 2)
			{
				Destroy(Instantiate(bullet[0], player.position+new Vector3(0f,0f,0f), Quaternion.identity),2f);
				Destroy(GameObject.Find("Arrow 1(Clone)"));
			}else if(heroIndex == 8)
			{
				Destroy(Instantiate(bullet[1], player.position+new Vector3(0f,0f,0f), Quaternion.identity),2f);
				Destroy(GameObject.Find("Shuriken 1(Clone)"));
			}
			else if(heroIndex == 1 || heroIndex == 5)
			{
				Destroy(Instantiate(bullet[3], player.position+new Vector3(0f,0f,0f), Quaternion.identity),2f);
				Destroy(Instantiate(bullet[0], player.position+new Vector3(0f,0f,0f), Quaternion.identity));
			}
		}
	}
	/// <summary>
	/// Same throw as PushObstacle but with force 2500, and no sounds or collider changes.
	/// </summary>
	private IEnumerator PushBlast(float time, Rigidbody rigid){
		rigid.isKinematic = false;
		rigid.useGravity = true;
		yield return new WaitForSeconds(time);
		int r = Random.Range(0, 2);
		if(r==0){
			r = -1;
		}
		rigid.AddForce((Vector3.right*r+Vector3.up+Vector3.forward*2)*2500f);
		rigid.AddTorque(Vector3.back*r*3000f);
	}
	private IEnumerator WindWalk(float time){
		yield return new WaitForSeconds(time);
		GameObject.FindWithTag("hero").transform.GetChild(1).GetComponent<Renderer>().material = matt[0];
		GameObject.FindWithTag("hero").transform.GetChild(2).GetComponent<Renderer>().material = matt[0];
		GameObject.FindWithTag("pet").transform.GetChild(1).GetComponent<Renderer>().material = petMat;
	}
	/// <summary>
	/// Adds one life after the delay, sets the life effect, then clamps life to maxLife.
	/// </summary>
	public IEnumerator Regen(float time){
		yield return new WaitForSeconds(time);
		PlayerStatus.life+=1;
		PlayerFX.fxPlay = "life";
		if(PlayerStatus.life > PlayerStatus.maxLife)
		{
			PlayerStatus.life = PlayerStatus.maxLife;
		}
	}
	private IEnumerator EndAnim(float time){
		yield return new WaitForSeconds(time);
		player.GetComponent<Animation>().CrossFade(AnimationManager.idleAnimaton);
	}
	private IEnumerator EndEffect(float time){
		yield return new WaitForSeconds(time);
		player.GetChild(4).gameObject.SetActive(false);
	}
	private IEnumerator EndSFX(float time){
		yield return new WaitForSeconds(time);
		transform.GetChild(0).GetComponent<AudioSource>().PlayOneShot(skillSFX[heroIndex+10]);
	}
	/// <summary>
	/// Reschedules itself every 0.15 s until beaming is false, spawning a strike at integer x from
	/// -8 to 8, 20 to 49 units ahead of the hero, with a short camera shake.
	/// </summary>
	private IEnumerator Beaming(float time){
		yield return new WaitForSeconds(time);
		if(beaming)
		{
			Instantiate(bullet[2], new Vector3(Random.Range(-8,9), SceneControl.upPos-4f, player.transform.position.z+Random.Range(20,50)), Quaternion.Euler(270f,0,0));
			StartCoroutine(Beaming(0.15f));
			if(GameplayManager.isVR)
			{
				iTween.ShakeRotation(Camera.main.gameObject, Vector3.one*0.75f, 0.14f);
			}else{
				iTween.ShakeRotation(vrCam.gameObject, Vector3.one*0.75f, 0.14f);
			}
		}
	}
	/// <summary>
	/// Turns the collider off again and returns the orbs hidden to their saved positions; orbCount
	/// 0 lets Timer light them during the next cooldown.
	/// </summary>
	private IEnumerator EndBeam(float time){
		yield return new WaitForSeconds(time);
		beaming = false;
		player.GetChild(4).gameObject.SetActive(false);
		GetComponent<Collider>().enabled = false;
		orbCount=0;
		for(int a=0; a<4; a++)
		{
			player.GetChild(5).GetChild(a).localPosition = orbPos[a];
			player.GetChild(5).GetChild(a).gameObject.SetActive(false);
		}
	}
	private void NinjaUlt(){
		// cd8 at 1.75 blocks further hits for the whole volley (three rounds 0.5 s apart); Timer
		// re-enables the collider when it lapses.
		cd8 = 1.75f;
		GetComponent<Collider>().enabled = false;
		StartCoroutine(NinjaUlt3(0.5f));
	}
	private IEnumerator NinjaUlt3(float time){
		GetComponent<AudioSource>().PlayOneShot(grunt[Random.Range(0, 2)]);
		transform.GetChild(0).GetComponent<AudioSource>().PlayOneShot(skillSFX[heroIndex]);
		player.GetComponent<Animation>().CrossFade(AnimationManager.atkAnimaton);
		player.GetChild(4).gameObject.SetActive(true);
		// Three shurikens per round at yaw -3, 0 and 3 degrees; ultT counts rounds, giving 9 in
		// total before idle returns.
		for(int a=-1; a<2; a++)
		{
			Instantiate(bullet[1], player.position+new Vector3(0f,0f,0f), Quaternion.Euler(0f,3*a,0f));
		}
		yield return new WaitForSeconds(time);
		ultT+=1;
		if(ultT<3)
		{
			StartCoroutine(NinjaUlt3(0.5f));
		}else{
			ultT=0;
			StartCoroutine(EndAnim(0.35f));
			StartCoroutine(EndEffect(0.3f));
		}
	}
	public IEnumerator TurnStar(float time, GameObject obj){
		player.GetComponent<Animation>().CrossFade(AnimationManager.atkAnimaton);
		StartCoroutine(EndAnim(0.5f));
		yield return new WaitForSeconds(time);
		// The obstacle may be destroyed during the wait, hence the null check; obs9_1 and Noxi are
		// removed with their parent, and Boss is only flagged for damage.
		if(obj != null)
		{
			if(obj.name == "obs9_1" || obj.name == "Noxi"){
				DestroyObject(obj.transform.parent.gameObject);
			}else if(obj.name == "Boss"){
				Boss.takedamage = true;
			}else{
				DestroyObject(obj);
			}
		}
	}
}
