/*
 * Plays the level-start camera intro as a chain of timed stages. State waits timeState[camState]
 * seconds, advances camState and restarts itself until camState reaches 5. Meanwhile Update
 * animates the camera, the player's height and the tilt for the current stage using time, which
 * State resets to 0 after every stage. At stage 5 the camera is snapped to cameraTranform and the
 * player is reset. Control and the matching input UI are then enabled, and the component switches
 * itself off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class StartCam : MonoBehaviour
{
    public Transform cameraTranform, cam;
    private Transform player,pet,rotatePlayer;
    private float matTile;

    public AnimationCurve camCurve;
    bool started;
    Camera vrCam;
    int camState;
    float time, time2;
    Vector3 lerpCam, lerpPos;
    Vector3 camEu2;
    Vector3 zoomPos = new Vector3(1f,400.75f,2.55f), zoomAngle = new Vector3(0f,210f,0f);
    /// <summary>
    /// Seconds spent in stages 0 to 4, so the whole intro lasts 11.5 s.
    /// </summary>
    float[] timeState = {2f,2f,1f,4f,2.5f };
    float lerpTime = 2f;
    void Start()
    {
        // World 10's intro is FlyCam, which SceneControl starts.
        if (GameplayManager.selectWorld == World.Ores)
        {
            enabled = false;
            return;
        }
        player = GameObject.FindWithTag("Player").transform;
        pet = GameObject.FindWithTag("pet").transform;
        rotatePlayer = GameObject.FindWithTag("RotatePlayer").transform;
        vrCam = GameObject.FindWithTag("vrCam").GetComponent<Camera>();
        // Matches the curve's pinned start value, 1 + 1 = 2, at the start of stage 3.
        PlayerControl.speedFactor = 2;
        // keys is a copy, so the pinned ends are set back on the curve.
        Keyframe[] keys = camCurve.keys;
        // Pinning needs at least three keys; the middle key keeps its authored shape.
        keys[0].time = 0;
        keys[0].value = 1;
        keys[2].time = 1;
        keys[2].value = 0;
        camCurve.keys = keys;
        StartCoroutine(State(camState));
        GameObject.FindWithTag("Warn").transform.GetChild(0).gameObject.SetActive(false);
    }
    void Update()
    {
        if (player.transform.position.z > 400&&!started && camState > 5)
        {
            pet.GetComponent<Animation>().CrossFade("fly");
            started = true;
        }
       if(camState == 1)
        {
            time += Time.deltaTime;
            vrCam.transform.RotateAround(player.position, Vector3.up, Time.deltaTime * (-zoomAngle.y /lerpTime) / 2);
            // RotateAround moves and turns the camera, but this line replaces its rotation, so
            // only the orbit position, at -52.5°/s around the player, is kept; pitch goes from 0
            // to 16 and yaw from 210 to 60 over 2 s.
            vrCam.transform.eulerAngles = new Vector3(Mathf.Lerp(0, 16, time / lerpTime), Mathf.Lerp(210, 60, time / lerpTime), vrCam.transform.eulerAngles.z);
        }
        if(camState == 3)
        {
            time += Time.deltaTime;
            PlayerControl.speedFactor = 1 + camCurve.Evaluate(time/ timeState[3]);
            // With the pinned curve, at time 0 the player is at height 400, the far plane is 10000
            // and speedFactor is 2; at 4 s they reach 0, 500 and 1.
            player.position = new Vector3(player.position.x,camCurve.Evaluate(time / timeState[3])*400,player.position.z);
            vrCam.transform.position = new Vector3(vrCam.transform.position.x, 0.75f+camCurve.Evaluate(time / timeState[3]) * 400, vrCam.transform.position.z);
            vrCam.farClipPlane = 500+camCurve.Evaluate(time / timeState[3]) * 9500;
            // Mathf.Lerp clamps, so the field of view reaches 75 after one second and then holds.
            vrCam.fieldOfView = Mathf.Lerp(60, 75, time);
            if (time >= 3f)
            {
                rotatePlayer.Rotate(-45f * Time.deltaTime, 0f, 0f);
            }
        }
        if(camState >= 2&&camState < 4)
        {
            time2 += Time.deltaTime;
            if(camState == 2)
            {
                rotatePlayer.Rotate(45f * Time.deltaTime, 0f, 0f);
            }
        }
        if(camState == 4)
        {
            time += Time.deltaTime;
            // Lerps from the pose captured when stage 4 began to the target pose over the stage's
            // first second.
            vrCam.transform.localPosition = Vector3.Lerp(lerpPos, cameraTranform.localPosition, time);
            vrCam.transform.eulerAngles = Vector3.Lerp(camEu2, cameraTranform.localEulerAngles, time);
            vrCam.fieldOfView = Mathf.Lerp(75, 55, time);
        }
    }
    IEnumerator State(int state)
    {
        yield return new WaitForSeconds(timeState[state]);
        camState++;
        if(camState == 2)
        {
            pet.GetComponent<Animation>().CrossFade("speed");
        }
        if(camState == 3)
        {
            rotatePlayer.GetChild(0).GetChild(0).GetComponent<Animation>().CrossFade(AnimationManager.idleAnimaton);
          }
        if (camState == 4)
        {
            pet.GetComponent<Animation>().CrossFade("fly");
            time = 0;
            camEu2 = vrCam.transform.eulerAngles;
            lerpPos = vrCam.transform.localPosition;
        }
        if (camState < 5)
        {
            StartCoroutine(State(camState));
        }
        if(camState >= 5)
        {
            vrCam.transform.localPosition = cameraTranform.localPosition;
            vrCam.transform.eulerAngles = cameraTranform.localEulerAngles;
            player.position = new Vector3(0f,0f, player.position.z) ;
            player.eulerAngles = new Vector3(0f, 0f, 0f);
            PlayerControl.controlType = -1;
            PlayerControl.speedFactor = 1;
            // isDragControl 1 shows the warning panel that Start hid; 0 shows slider children 1
            // and 2; any other value hides them.
            if(PlayerControl.isDragControl == 1)
            {
                GameObject.FindWithTag("Warn").transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (PlayerControl.isDragControl == 0)
            {
                GameObject.FindWithTag("Slider").transform.GetChild(1).gameObject.SetActive(true);
                GameObject.FindWithTag("Slider").transform.GetChild(2).gameObject.SetActive(true);
            }
            else
            {
                GameObject.FindWithTag("Slider").transform.GetChild(1).gameObject.SetActive(false);
                GameObject.FindWithTag("Slider").transform.GetChild(2).gameObject.SetActive(false);
            }
            GetComponent<StartCam>().enabled = false;
        }
        // Runs after each stage advance, so every stage's timer in Update starts from zero.
        time = 0;
    }
}
