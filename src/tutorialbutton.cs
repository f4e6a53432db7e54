/*
 * Loads the scene named Tutorial when its public method is invoked.
 */
using UnityEngine;

public class tutorialbutton : MonoBehaviour {
    public void tutorialsButton()
    {
        Application.LoadLevel("Tutorial");

    }
}
