using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds references to the retry dialog's title, body, button and loading object.
/// </summary>
public class RetryController : CController
{
    public Text title;
    public Text body;
    public Button button;
    public GameObject loadingObject;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
