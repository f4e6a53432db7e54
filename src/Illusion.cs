/*
 * Plays a one-time reveal when the player approaches: three decoy materials fade, the real form
 * appears at a randomly shifted spot, and the decoys vanish behind particle bursts. Update drives
 * the fade, triggers the reveal once, and starts the coroutine that hides the decoys.
 */
using System.Collections;
using UnityEngine;

public class Illusion : MonoBehaviour
{

    public Transform[] mat;

    public Transform trueForm;

    public GameObject[] illusion;

    public GameObject DisappearFx;

    private Transform player;

    private bool act;

    private bool show;

    private float range = 5f;

    private float iRange = 0.85f;

    private void Start()
    {
        transform.Rotate(0f, 180f, 0f);
        player = GameObject.FindWithTag("Player").transform;
        // Integer Random.Range excludes its upper bound, so the x offset is -2, 0 or 2.
        trueForm.position += new Vector3(2 * Random.Range(-1, 2), 0f, 0f);
        trueForm.gameObject.SetActive(false);
    }

    private void Update()
    {
        if (!act)
        {
            // Activation happens once the player's z passes 45 units below this object's z.
            if (player.position.z > transform.position.z - 45f)
            {
                act = true;
            }
        }
        if (act)
        {
            // Both values reach zero after one second (5 at 5 per second, 0.85 at 0.85 per
            // second), then keep falling.
            range -= Time.deltaTime * 5f;
            iRange -= Time.deltaTime * 0.85f;
            for (var i = 0; i < 3; i++)
            {
                mat[i].GetComponent<Renderer>().material.SetFloat("_AllPower", range);
                mat[i].GetComponent<Renderer>().material.SetFloat("_InnerColorPower", iRange);
            }
            // range drops below 1 after about 0.8 seconds.
            if (range < 1f && !show)
            {
                trueForm.gameObject.SetActive(true);
                DisappearFx.GetComponent<ParticleSystem>().playbackSpeed = 3f;
                Destroy(Instantiate(DisappearFx, illusion[0].transform.position + new Vector3(0f, 2f, -1f), Quaternion.identity), 5f);
                Destroy(Instantiate(DisappearFx, illusion[1].transform.position + new Vector3(0f, 2f, -1f), Quaternion.identity), 5f);
                Destroy(Instantiate(DisappearFx, illusion[2].transform.position + new Vector3(0f, 2f, -1f), Quaternion.identity), 5f);
                show = true;
                StartCoroutine(killillusion());
            }
        }
    }

    private IEnumerator killillusion()
    {
        // Decoys stay visible for half a second after the bursts spawn.
        yield return new WaitForSeconds(0.5f);
        for (var i = 0; i < illusion.Length; i++)
        {
            illusion[i].SetActive(false);
        }
    }
}
