using UnityEngine;

/// <summary>
/// Base class of the UI controllers.
/// </summary>
public class CController : MonoBehaviour {
}
