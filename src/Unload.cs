/*
 * Forces garbage collection and unloads unused assets once at start, then on every frame whose
 * count divides by 30.
 */
using UnityEngine;

public class Unload : MonoBehaviour {
    void Start()
    {
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    void Update()
    {
        if (Time.frameCount % 30 == 0)
        {
            System.GC.Collect();
            Resources.UnloadUnusedAssets();
        }
    }
}
