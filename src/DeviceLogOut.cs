using UnityEngine;

/// <summary>
/// Has no behaviour of its own; attaching it changes nothing.
/// </summary>
public class DeviceLogOut : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
}
