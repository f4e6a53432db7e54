/*
 * Tracks a runner player's run state, mostly in static fields: score, coins, life, crowns, and
 * timed power-ups (blast, magnet, shield, invisibility, noxi, dodge, bonus). Other code requests
 * an effect by setting one of the isBlast/isMagnet/isShield/isHit/isInvis/isNoxi flags. Each
 * Update first consumes those flags, then counts each active timer down by Time.deltaTime and ends
 * it when it expires, then checks for death. Start must run first, because it resets the statics
 * and looks up the tagged objects (player, hero, pet, crown UI, VR camera) that the later methods
 * use. Death starts an iTween that ramps speed down through upValue; revive cancels that tween.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class PlayerStatus : MonoBehaviour
{
    public static int coin = 0;
    public static int score = 0;
    public static Transform hero;
    public static Transform pet;
    Transform player;
    public static Transform crownUI;
    public GameObject rightCam;
    public GameObject leftCam;
    Camera vrCam;
    public Animator cameraAnim;
    public RuntimeAnimatorController[] runtimeAnimation;


    public static float precoin = 0;

    /// <summary>
    /// Request flags, each consumed and cleared by MasterControl on the next Update.
    /// </summary>
    public static bool isBlast = false;
    public static bool isMagnet = false;
    public static bool isShield = false;
    public static bool isHit = false;
    public static bool isInvis = false;
    public static bool isNoxi = false;


    /// <summary>
    /// Seconds remaining for each timed effect; the Check methods count these down while the
    /// matching bool property is true.
    /// </summary>
    public static float blastTime;
    float blastCamTime = 0.5f;
    public static float magnetTime;
    public static float shieldTime;
    public static float invisTime;
    public static float noxiTime;
    public static float dodgeTime;
    public static float bonusTime;


    Transform blastPos;
    Transform masterCam;
    Vector3 blastCamPos;
    /// <summary>
    /// Blast camera phase: 0 means not moved yet, 1 means moving out to blastPos, 2 means moving
    /// back to blastCamPos.
    /// </summary>
    int moveCam;
    float tTime;

    Transform LastCameraTF;
    Vector3 dieShadow;
    float scoreFraction;

    public static Vector3 pinPoint;

    /// <summary>
    /// Two hero child renderers and one pet child renderer, filled in Start and toggled together by
    /// the Example flashing coroutine.
    /// </summary>
    public static Renderer[] playerMesh = new Renderer[3];

    public static int maxLife { get; set; }
    public static float baseSpeed { get; set; }
    public static float speed { get; set; }

    public static bool blast { get; set; }
    public static bool magnet { get; set; }
    public static bool shield { get; set; }
    public static bool invis { get; set; }
    public static bool noxi { get; set; }
    public static bool dodge { get; set; }
    public static bool bonus { get; set; }
    public static float thiefTime { get; set; }
    public static float acoTime { get; set; }
    public static int life { get; set; }

    public static int currentCrown { get; set; }
    /// <summary>
    /// Starts at 1 and grows by one for each crown collected once five are held; ClearCrown does
    /// not reset it.
    /// </summary>
    public static int crownStack = 1;

    public static int bonusP { get; set; }
    public static float[] worldspeed = new float[10] { 1.25f, 1.25f, 1.10f, 1.00f, 0.9f, 1.1f, 1.1f, 1.15f, 0.9f, 0.85f };
    public static bool scorerunning = false;

    /// <summary>
    /// Base for the power-up durations: blast lasts 3.5 s, magnet lasts 4 s plus thiefTime, and
    /// shield lasts 9 s.
    /// </summary>
    public static float powDur = 1.5f; //normal 1.5f
    float flashTime = 0.15f;
    public static float fTime;
    int fCount = 0;
    /// <summary>
    /// Length of post-hit invisibility; with flashTime at 0.15 it also caps the flashing at 10
    /// toggles.
    /// </summary>
    public static float hitDur = 1.5f; //normal 1.5f

    public GameObject hitParticle;
    public UnityEngine.UI.Image hitEffect;

    public static bool isDie = false;

    // Use this for initialization
    public void Start()
    {
        crownStack = 1;
        blastTime = 0.0f;
        magnetTime = 0.0f;
        shieldTime = 0.0f;
        invisTime = 0.0f;
        fTime = 0;
        blast = false;
        magnet = false;
        shield = false;
        invis = false;
        isDie = false;
        // Sum of the selected pilot's base and level values at skill index 0, truncated to an int.
        maxLife = (int)(UserData.pilotdata[GameData.SelectPilot].m_baselevelskill[0] + UserData.pilotdata[GameData.SelectPilot].m_levelskill[0]);
        coin = 0;
        score = 0;
        currentCrown = 0;
        bonusP = 0;
        // The pet's status[1] is read as a percentage, so a value of 120 gives a base speed of
        // 1.2.
        baseSpeed = 1f * (UserData.petdata[GameData.CurrentPet].m_status[1] / 100f);
        speed = baseSpeed;
        life = maxLife;
        player = GameObject.FindWithTag("Player").transform;

        hero = GameObject.FindWithTag("hero").transform;
        pet = GameObject.FindWithTag("pet").transform;
        crownUI = GameObject.FindWithTag("CrownUI").transform;
        vrCam = GameObject.FindWithTag("vrCam").GetComponent<Camera>();
        // Outside the boss scene, UI children are resized or shifted by camera aspect. An aspect
        // of exactly 1.6 rescales child 2, wider aspects shift child 0 right, 1.35–1.4 shifts it
        // left, and below 1.35 moves it up and shrinks both. Values from 1.4 up to just under 1.6
        // are left unchanged.
        if (Application.loadedLevelName != "boss")
        {
            if (vrCam.aspect == 1.6f)
            {
                GameObject.FindWithTag("UICam").transform.GetChild(2).localScale = new Vector3(0.9f, 1, 1);
            }
            if (vrCam.aspect > 1.6f)
            {
                GameObject.FindWithTag("UICam").transform.GetChild(0).position += new Vector3(1.7f, 0, 0);
            }
            if (vrCam.aspect < 1.4f && vrCam.aspect > 1.35f)
            {
                GameObject.FindWithTag("UICam").transform.GetChild(0).position += new Vector3(-2.6f, 0, 0);
            }
            if (vrCam.aspect < 1.35f)
            {
                GameObject.FindWithTag("UICam").transform.GetChild(0).position += new Vector3(1.15f, 2.7f, 0);
                GameObject.FindWithTag("UICam").transform.GetChild(0).localScale = new Vector3(0.75f, 0.7f, 0.7f);
                GameObject.FindWithTag("UICam").transform.GetChild(2).localScale = new Vector3(0.78f, 1, 1);
            }

        }

        playerMesh[0] = GameObject.FindWithTag("hero").transform.GetChild(1).GetComponent<Renderer>();
        playerMesh[1] = GameObject.FindWithTag("hero").transform.GetChild(2).GetComponent<Renderer>();
        playerMesh[2] = GameObject.FindWithTag("pet").transform.GetChild(1).GetComponent<Renderer>();

        if (Application.loadedLevelName != "boss") { masterCam = vrCam.transform; }
        blastPos = GameObject.FindWithTag("MasterCamera").transform.GetChild(2);
        // Local camera position the blast sequence tweens back to, raised by SceneControl.upPos.
        blastCamPos = new Vector3(0, 2.0f, -3.0f);
    }

    void Update()
    {
        // Points accrue only once the player passes z = 500; before that, the score is held at
        // zero.
        if (player.position.z >= 500)
        {
            if (scorerunning)
            {
                // 35 * 3.14567 ≈ 110 points per second; the fraction a frame leaves is carried to
                // the next, so the rate does not depend on the frame rate.
                scoreFraction += Time.deltaTime * 35 * 3.14567f;
                score += (int)scoreFraction;
                scoreFraction -= (int)scoreFraction;
            }
        }
        else
        {
            score = 0;
        }
        MasterControl();
        CheckBlast();
        CheckMagnet();
        CheckShield();
        CheckInvis();
        CheckDodge();
        CheckBonus();
        CheckNoxi();
        privateCheck();
        CheckDie();


        if (CountDown.count <= 1.0f)
        {
        }
    }

    /// <summary>
    /// Each flag is cleared before its handler runs, so one request applies the effect exactly
    /// once.
    /// </summary>
    void MasterControl()
    {
        if (isBlast)
        {
            isBlast = false;
            ActiveBlast(true);
        }
        if (isMagnet)
        {
            isMagnet = false;
            ActiveMagnet(true);
        }
        if (isShield)
        {
            isShield = false;
            ActiveShield(true);
        }
        if (isHit)
        {
            isHit = false;
            HitObstacle(true);
        }
        if (isInvis)
        {
            isInvis = false;
            ActiveInvis(true);
        }
        if (isNoxi)
        {
            isNoxi = false;
            ActiveNoxi(true);
        }
    }

    public void findObject()
    {
        hero = GameObject.FindWithTag("hero").transform;
        pet = GameObject.FindWithTag("pet").transform;
    }

    //POW//
    void ActiveBlast(bool check)
    {
        if (check)
        {
            // With powDur at 1.5, the blast runs for 3.5 s at 1.75 times the speed factor, with
            // motion blur on.
            blastTime = powDur + 2.0f;
            blast = true;
            PlayerControl.speedFactor = 1.75f;
            vrCam.GetComponent<MotionBlur>().enabled = true;
            pet.GetComponent<Animation>().CrossFade("speed");
        }
    }

    /// <summary>
    /// Trace with blastTime starting at 3.5: while it is above 1.0, the camera tweens out and FOV
    /// lerps from 60 to 100 over 0.5 s. Between 1.0 and 0.5, nothing moves. Below 0.5, the camera
    /// tweens back and FOV returns to 60. At 0, speed and blur reset, and invisibility follows.
    /// </summary>
    void CheckBlast()
    {
        if (blast)
        {
            if (blastTime > 0f)
            {
                blastTime -= Time.deltaTime;
            }
            else
            {
                blast = false;
                PlayerControl.speedFactor = 1.0f;
                moveCam = 0;

                vrCam.GetComponent<MotionBlur>().enabled = false;
                pet.GetComponent<Animation>().CrossFade("fly");
                // Ending the blast grants hitDur seconds of invisibility.
                ActiveInvis(true);
                GameObject.FindWithTag("Slider").transform.localPosition = new Vector3(0, 0, 0);
            }

            if (blastTime > powDur - blastCamTime)
            {
                if (moveCam == 0)
                {
                    tTime = 0f;
                    iTween.MoveTo(masterCam.gameObject, iTween.Hash("islocal", true, "position", blastPos.localPosition + new Vector3(0, SceneControl.upPos, 0), "time", (blastCamTime * 2.5f)));
                    moveCam = 1;
                    GameObject.FindWithTag("Slider").transform.localPosition = new Vector3(0, 0, -1.3f);
                }

                tTime += (Time.deltaTime);
                vrCam.fieldOfView = Mathf.Lerp(60, 100, tTime / blastCamTime);
            }

            // This bound simplifies to blastCamTime, 0.5 s before the blast ends.
            if (blastTime < powDur - (powDur - blastCamTime))
            {

                if (moveCam == 1)
                {
                    iTween.MoveTo(masterCam.gameObject, iTween.Hash("islocal", true, "position", blastCamPos + new Vector3(0, SceneControl.upPos, 0), "time", (blastCamTime * 2.5f)));
                    moveCam = 2;
                    tTime = 0f;
                    PlayerFX.Stop("blast");
                }

                tTime += (Time.deltaTime);
                vrCam.fieldOfView = Mathf.Lerp(100, 60, tTime / blastCamTime);
            }
        }
    }

    //CROWN//
    public static void GetCrown(bool check)
    {
        if (currentCrown < 5)
        {
            currentCrown += 1;
            crownUI.GetChild(currentCrown).gameObject.SetActive(true);
            pinPoint = crownUI.GetChild(currentCrown).transform.position;
            crownUI.GetChild(currentCrown).transform.position = crownUI.GetChild(6).transform.position;
            iTween.MoveTo(crownUI.GetChild(currentCrown).gameObject, pinPoint, 1.35f);
            GameObject.FindWithTag("UICam").transform.GetChild(0).GetChild(currentCrown - 1).gameObject.SetActive(true);
        }
        if (currentCrown == 5)
        {
            crownStack += 1;
            CoinKey.keyCount += 1;
            GameData.key += 1;
        }
    }

    /// <summary>
    /// Hides crown children 1–5 (and the HUD icons outside the boss scene). The count is copied to
    /// CrownControl.SaveCrown before it is zeroed.
    /// </summary>
    public static void ClearCrown()
    {
        for (int i = 1; i < 6; i++)
        {
            crownUI.GetChild(i).gameObject.SetActive(false);
            if (SceneManager.GetActiveScene().name != "boss")
            {
                GameObject.FindWithTag("UICam").transform.GetChild(0).GetChild(i - 1).gameObject.SetActive(false);
            }
        }
        CrownControl.SaveCrown = currentCrown;
        currentCrown = 0;

    }

    //MAGNET//
    public void ActiveMagnet(bool check)
    {
        if (check)
        {
            // Any thiefTime bonus is added here and cleared when the magnet expires.
            magnetTime = powDur + 2.5f + thiefTime;
            magnet = true;
        }
    }

    void CheckMagnet()
    {
        if (magnet)
        {
            if (magnetTime > 0f)
            {
                magnetTime -= Time.deltaTime;
            }
            else
            {
                thiefTime = 0;
                magnet = false;
                PlayerFX.Stop("magnet");
            }
        }
    }

    //SHIELD//
    public void ActiveShield(bool check)
    {
        if (check)
        {
            // (1.5 + 1.5) × 3 gives a 9-second shield; its expiry grants invisibility.
            shieldTime = ((powDur + 1.5f) * 3f);
            shield = true;
        }
    }

    void CheckShield()
    {
        if (shield)
        {
            if (shieldTime > 0f)
            {
                shieldTime -= Time.deltaTime;
            }
            else
            {
                PlayerFX.Stop("shield");
                shield = false;
                ActiveInvis(true);
            }
        }
    }

    //INVIS//
    public static void ActiveInvis(bool check)
    {
        // Restarting resets the timer to hitDur instead of adding to what remains.
        if (check)
        {
            invisTime = hitDur;
            invis = true;
        }
    }

    void CheckInvis()
    {
        if (invis)
        {
            if (invisTime > 0f)
            {
                invisTime -= Time.deltaTime;
            }
            else
            {

                invis = false;
            }
        }
    }

    //DODGE//
    void CheckDodge()
    {
        if (dodge)
        {
            if (dodgeTime > 0f)
            {
                dodgeTime -= Time.deltaTime;
            }
            else
            {
                dodge = false;
            }
        }
    }


    //BONUS//
    void CheckBonus()
    {
        if (bonus)
        {
            if (bonusTime > 0f)
            {
                bonusTime -= Time.deltaTime;
            }
            else
            {
                bonus = false;
            }
        }
    }

    //NOXI//
    public void ActiveNoxi(bool check)
    {

        if (check)
        {
            if (shieldTime > 0f)
            {
            }
            else
            {
                if (acoTime > 0)
                {

                }
                else
                {
                    GameObject.Find("UICam").transform.GetChild(1).gameObject.SetActive(true);
                    noxiTime = 3f;
                    noxi = true;
                }
            }
        }

    }

    void CheckNoxi()
    {
        if (noxi)
        {
            if (noxiTime > 0f)
            {
                noxiTime -= Time.deltaTime;
            }
            else
            {
                noxi = false;
                GameObject.Find("UICam").transform.GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Every flashTime seconds, this flips all three renderers and spends flashTime from fTime. It
    /// repeats while time is left, invisibility holds and fewer than hitDur/flashTime (10) flips
    /// have run. At the end, it forces all renderers visible and zeroes fTime and fCount so
    /// privateCheck can start a new cycle.
    /// </summary>
    IEnumerator Example()
    {
        yield return new WaitForSeconds(flashTime);
        for (int i = 0; i < 3; i++)
        {
            if (playerMesh[i].enabled)
            {
                playerMesh[i].enabled = false;
            }
            else
            {
                playerMesh[i].enabled = true;
            }
        }
        fTime -= flashTime;
        fCount += 1;
        if (fTime > 0 && invis == true && fCount < (hitDur / flashTime))
        {
            StartCoroutine(Example());
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                playerMesh[i].enabled = true;
            }
            fTime = 0;
            fCount = 0;
        }
    }

    /// <summary>
    /// fTime at zero means no flash coroutine is running, which keeps a second one from starting
    /// while invisible.
    /// </summary>
    void privateCheck()
    {
        if (fTime == 0f && invis)
        {
            fTime = hitDur;
            StartCoroutine(Example());
        }
    }

    /// <summary>
    /// Uses the second camera controller in the Ores world and the first elsewhere, and plays it
    /// for 0.5 s.
    /// </summary>
    IEnumerator waitHitanim()
    {
        if (GameplayManager.selectWorld != World.Ores)
        {
            cameraAnim.runtimeAnimatorController = runtimeAnimation[0];
            cameraAnim.enabled = true;
            yield return new WaitForSeconds(0.5f);
            cameraAnim.enabled = false;
        }
        else
        {
            cameraAnim.runtimeAnimatorController = runtimeAnimation[1];
            cameraAnim.enabled = true;
            yield return new WaitForSeconds(0.5f);
            cameraAnim.enabled = false;
        }
}


    /// <summary>
    /// Toggles numBlinks × 2 times, then forces the image off. With (1, 0.1) after HitObstacle has
    /// enabled it, the image goes off, waits 0.1 s, comes back on, waits 0.1 s, and then turns off.
    /// </summary>
    IEnumerator Blink(int numBlinks, float time)
    {
        for (int i = 0; i < numBlinks * 2; i++)
        {
            hitEffect.enabled = !hitEffect.enabled;
            yield return new WaitForSeconds(time);
        }
        hitEffect.enabled = false;
    } 
    
    /// <summary>
    /// A hit is ignored during invisibility, shield, blast, dodge or bonus.
    /// </summary>
    public void HitObstacle(bool check)
    {
        if (check && !invis && !shield && !blast && !dodge && !bonus)
        {
            hitEffect.enabled = true;
            StartCoroutine(waitHitanim());
            StartCoroutine(Blink(1, 0.1f));
            AudioManager.HitObs.Play();
            GameObject hit = Instantiate<GameObject>(hitParticle, PlayerFX.playerFX.transform.position, Quaternion.identity);
            hit.gameObject.transform.parent = PlayerFX.playerFX.transform;
            if (noxiTime == 0)
            {
                
            }
            // The speed factor drops to half on every hit that gets through.
            PlayerControl.speedFactor = 0.5f;
            // With no acoTime, a life is lost, and invisibility follows only if life remains. With
            // acoTime, the hit is absorbed instead: hero child 4 is hidden, acoTime is cleared and
            // invisibility is granted.
            if (acoTime == 0)
            {
                life -= 1;
                if (life > 0) { ActiveInvis(true); }
            }
            else
            {
                hero.GetChild(4).gameObject.SetActive(false);
                acoTime = 0;
                ActiveInvis(true);
            }
        }
    }

    /// <summary>
    /// isDie keeps this from running more than once per death, and it is skipped once
    /// GameOver.clear is set.
    /// </summary>
    void CheckDie()
    {
        if (life <= 0 && !isDie && !GameOver.clear)
        {
            PlayerControl.controlType = 99;
            isDie = true;
            GameObject.FindWithTag("Player").GetComponent<Collider>().enabled = false;
            GameObject.FindWithTag("FXPlayer").transform.GetChild(1).gameObject.SetActive(false);
            GameObject.FindWithTag("FXPlayer").transform.GetChild(3).gameObject.SetActive(false);
            GameObject.FindWithTag("FXPlayer").transform.GetChild(5).gameObject.SetActive(false);
            if (Application.loadedLevelName != "boss")
            {
                // Saved so revive can put the shadow back where it was at death.
                dieShadow = GameObject.FindWithTag("Shadow").transform.position;
            }
            // Eases a value from 1 to 0 over 5 s, which iTween passes by name to upValue, so the
            // speed winds down to zero.
            Hashtable ht = new Hashtable();
            ht.Add("from", 1f);
            ht.Add("to", 0f);
            ht.Add("time", 5f);
            ht.Add("onupdate", "upValue");
            ht.Add("easetype", iTween.EaseType.easeOutQuad);
            iTween.ValueTo(gameObject, ht);
            iTween.RotateTo(vrCam.gameObject, new Vector3(25, 0, 0), 6f);
            GameOver.once = false;
        }
    }

    /// <summary>
    /// Removing the iTween on this object stops the speed ramp started in CheckDie before the speed
    /// is restored.
    /// </summary>
    public void revive()
    {
        Destroy(GetComponent<iTween>());
        speed = baseSpeed;
        // Revive always sets life to 3, whatever maxLife is.
        life = 3;
        ActiveInvis(true);
        PlayerControl.controlType = -1;
        isDie = false;
        GameObject.FindWithTag("Player").GetComponent<Collider>().enabled = true;
        player.GetChild(0).localPosition = Vector3.zero;
        player.GetChild(0).localEulerAngles = Vector3.zero;
        GameObject.FindWithTag("Shadow").transform.position = dieShadow;
        GameObject.FindWithTag("UICam").transform.GetChild(0).gameObject.SetActive(true);
        Destroy(player.GetChild(0).GetComponent<iTween>());
        if (PlayerControl.isDragControl == 1)
        {
            GameObject.FindWithTag("Warn").transform.GetChild(0).gameObject.SetActive(true);
        }

        GameObject.FindWithTag("Canvas").transform.GetChild(2).GetChild(4).gameObject.SetActive(true);
        GameObject.Find("AdsAsking").SetActive(false);
    }


    /// <summary>
    /// Called each frame by iTween through the "onupdate" name set in CheckDie.
    /// </summary>
    public void upValue(float newV)
    {
        speed = newV;
    }
}
