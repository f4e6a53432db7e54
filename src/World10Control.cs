/*
 * Stays active only when the selected world is Ores and otherwise disables itself in Start. Its
 * coroutines set a shared lerpDir to 1 after EndSFX's wait, to -1 after Rollback's wait and back
 * to 0 in Close, resetting time1 each time. EndSFX plays sfx[0].
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class World10Control : MonoBehaviour {

        public AudioClip[] sfx;
        public GameObject[] slider;
        float time, time1, test;
        bool[] fadeC = new bool[20];
        float fadeTime = 0.5f;
        float freezeTime = 5f;
    void Start () {
        if (GameplayManager.selectWorld != World.Ores)
        {
            this.GetComponent<World10Control>().enabled = false;
        }
        time = Time.time;

    }

    // Update is called once per frame
    void Update () {

    }
    float lerpDir = 0;
    bool fast = false;
    IEnumerator EndSFX(float time)
    {
        GetComponent<AudioSource>().PlayOneShot(sfx[0]);
        yield return new WaitForSeconds(time);
        lerpDir = 1;
        time1 = 0;
    }
    IEnumerator Rollback(float time)
    {
        yield return new WaitForSeconds(time);
        lerpDir = -1;
        time1 = 0;
        // Rollback chains into Close after fadeTime (0.5 s), which plays sfx[1] and also puts
        // Time.timeScale back to 1.
        StartCoroutine(Close(fadeTime));
    }
    IEnumerator Close(float time)
    {
        GetComponent<AudioSource>().PlayOneShot(sfx[1]);
        yield return new WaitForSeconds(time);
        lerpDir = 0;
        time1 = 0;
        Time.timeScale = 1f;
        fast = false;
    }
}
