/*
 * Reports tutorial progress to an analytics client when an object tagged RotatePlayer enters this
 * trigger. Each instance's step value picks the events: step 1 opens the move step, steps 2 to 4
 * close the previous tutorial step and open the next, and step 5 closes the skill step. Any other
 * step value sends nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class trackTutorials : MonoBehaviour {

    /// <summary>
    /// Static, so every trigger uses whichever client the most recently started instance created.
    /// </summary>
    public static Infinario.Infinario infinario;
    public int step;
	// Use this for initialization
	void Start () {
        infinario = new Infinario.Infinario("YOUR_INFINARIO_PROJECT_TOKEN");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Fires on every qualifying entry, so passing the same trigger twice sends its events twice.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("RotatePlayer"))
        {
            if (step == 1)
            {
                infinario.Track("tutorial", new Dictionary<string, object>() {
                            { "status", "started" },
                            { "step", 1 },
                            { "step name", "move" }
                      });
            }

            // Trigger numbers run one ahead of tutorial steps: trigger 2 completes tutorial step 1
            // and starts step 2, named enemy.
            if (step == 2)
            {
                infinario.Track("tutorial", new Dictionary<string, object>() {
                            { "status", "completed" },
                            { "step", 1 },
                            { "step name", "move" }
                      });

                infinario.Track("tutorial", new Dictionary<string, object>() {
                            { "status", "started" },
                            { "step", 2 },
                            { "step name", "enemy" }
                      });

            }

            if (step == 3)
            {
                infinario.Track("tutorial", new Dictionary<string, object>() {
                            { "status", "completed" },
                            { "step", 2 },
                            { "step name", "enemy" }
                      });

                infinario.Track("tutorial", new Dictionary<string, object>() {
                            { "status", "started" },
                            { "step", 3 },
                            { "step name", "item" }
                      });
            }

            if (step == 4)
            {
                infinario.Track("tutorial", new Dictionary<string, object>() {
                            { "status", "completed" },
                            { "step", 3 },
                            { "step name", "item" }
                      });

                infinario.Track("tutorial", new Dictionary<string, object>() {
                            { "status", "started" },
                            { "step", 4 },
                            { "step name", "skill" }
                      });
            }

            // The last trigger only completes step 4, skill, and starts nothing.
            if (step == 5)
            {
                infinario.Track("tutorial", new Dictionary<string, object>() {
                            { "status", "completed" },
                            { "step", 4 },
                            { "step name", "skill" }
                      });
            }
        }
    }
}
