/*
 * Blinks a sprite by toggling its renderer every quarter second, starting a fresh coroutine for
 * each step until the count runs out, then activates the parent's first child.
 */
using System.Collections; 
using System.Collections.Generic; 
using UnityEngine; 
 
public class FlashingSprite : MonoBehaviour 
{ 
    SpriteRenderer sp; 
    public int times= 9;
    private float flashTime = 0.25f;
     
    // Use this for initialization 
    void Start() 
    { 
        sp = GetComponent<SpriteRenderer>(); 
        StartCoroutine(Example()); 
    } 
 
    IEnumerator Example() 
    { 
        yield return new WaitForSeconds(flashTime); 
        if (sp.enabled) { 
            sp.enabled = false; 
        } else { 
            sp.enabled = true; 
        } 
 
        // With the default of 9 toggles, a sprite that started shown ends hidden after 2.25
        // seconds.
        times--; 
        if (times > 0) 
        { 
            StartCoroutine(Example()); 
        } 
        else 
        { 
					transform.parent.GetChild(0).gameObject.SetActive(true); 
        } 
 
    } 
}
