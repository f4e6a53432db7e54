/*
 * Requests the user ID through APICaller as soon as the object starts.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class TestAPI : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        this.GetId();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void GetId()
    {
        // responseText is unused; both the APIRetry action and the second Action passed in call
        // GetId again.
        APICaller.Instance.Request(APIMode.GetUserID, null, APIResponse.Create(new APIEvent((string responseText) => {
            APIRetry.Create(new Action(() => {
                Debug.Log("Do retry");
                this.GetId();
            }));
        }), new Action(GetId)));
    }
}
