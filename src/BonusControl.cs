/*
 * Spawns bonus pickups every quarter second while enabled, reading rows of a static string grid
 * drawn at random from ItemControl.itemA, itemB or itemC. Each row has five lane cells, and a cell
 * holding "a" or "g" spawns the matching prefab at the item anchor's height plus
 * SceneControl.upPos. Each spawned item is turned 180° and moved by a BasicBullet at twelve times
 * its speed. A "z" in column 0 ends the pattern and a new table is drawn.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class BonusControl : MonoBehaviour
{

    public GameObject[] itemPrefab;
    int itemIndex;
    Transform itemAnchor;
    int patternCount;
    public static string[,] item;
    GameObject itemClone;
    int r;
    void Start()
    {

    }

    void GenItem()
    {
        // patternCount is raised before the row is read, so row 0 is only tested for the end
        // marker and spawning starts at row 1.
        if (item[patternCount, 0] == "z")
        {
            patternCount = 0;
            r = UnityEngine.Random.Range(0, 3);
            if (r == 0)
            {
                item = ItemControl.itemA;
            }
            else if (r == 1)
            {
                item = ItemControl.itemB;
            }
            else if (r == 2)
            {
                item = ItemControl.itemC;
            }
        }
        patternCount++;
        for (int i = 0; i < 5; i++)
        {
           if(item[patternCount,i] != null)
            {
                if (item[patternCount,i] == "a")
                {
                    // Lane x is -4 + 2*i, so columns 0 to 4 map to -4, -2, 0, 2 and 4.
                    itemClone = Instantiate(itemPrefab[0], new Vector3(-4+2*i, itemAnchor.localPosition.y + SceneControl.upPos, itemAnchor.position.z), itemAnchor.localRotation);
                    itemClone.AddComponent<BasicBullet>();
                    itemClone.GetComponent<BasicBullet>().speed *= 12;
                    itemClone.transform.Rotate(new Vector3(0f, 180, 0f), Space.Self);
                }
                else if (item[patternCount, i] == "g")
                {
                    itemClone = Instantiate(itemPrefab[1], new Vector3(-4 + 2 * i, itemAnchor.localPosition.y + SceneControl.upPos, itemAnchor.position.z), itemAnchor.localRotation);
                    itemClone.AddComponent<BasicBullet>();
                    itemClone.GetComponent<BasicBullet>().speed *= 12;
                    itemClone.transform.Rotate(new Vector3(0f, 180, 0f), Space.Self);
                }
            }
        }
    }
    void OnEnable()
    {
        itemAnchor = GameObject.FindWithTag("MasterCamera").transform.GetChild(7);
        itemAnchor.GetChild(0).gameObject.SetActive(true);
        r = UnityEngine.Random.Range(0, 3);
        if (r == 0)
        {
            item = ItemControl.itemA;
        }
        else if (r == 1)
        {
            item = ItemControl.itemB;
        }
        else if (r == 2)
        {
            item = ItemControl.itemC;
        }
        StartCoroutine(sBonus(0));
    }

    IEnumerator sBonus(float time)
    {
        yield return new WaitForSeconds(time);
        GenItem();
        // Each run schedules the next, so items keep coming every 0.25 s until the coroutine is
        // stopped or the object deactivated.
        StartCoroutine(sBonus(.25f));
    }
}
