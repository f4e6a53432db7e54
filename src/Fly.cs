/*
 * Keeps the rigidbody drifting around its local origin, with a pull toward it on each physics step
 * and a random kick every 10 s.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class Fly : MonoBehaviour
{
    public static Vector3 centerforce = new Vector3();
    void Start()
    {
        StartCoroutine(Example());
    }

    void FixedUpdate()
    {
        centerforce = transform.localPosition;
        // The pull is -position times distance, so it grows with distance squared; at distance 1
        // and a 0.02 s step it is 200.
        GetComponent<Rigidbody>().AddForce(centerforce * -1f *Time.deltaTime * centerforce.magnitude*10000);
    }
    IEnumerator Example()
    {
        // Integer Range gives -1, 0 or 1 for each component. The kick repeats every 10 s.
        GetComponent<Rigidbody>().AddForce(new Vector3(UnityEngine.Random.Range(-1,2), UnityEngine.Random.Range(-1, 2), 0).normalized*12);
        yield return new WaitForSeconds(10);
        StartCoroutine(Example());
    }
}
