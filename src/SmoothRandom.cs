using UnityEngine;

//This script calculates a smoothed randomized number. Based on Perlin Noise.
public class SmoothRandom
{

    static FractalNoise s_Noise;

    // Return a random smoothed Vector3 with value ranging between -1 to 1 each axis

    public static Vector3 GetVector3(float speed)
    {
        // Each axis samples the same time at a different offset, so the axes do not move in step.
        float t = Time.time * 0.01f * speed;
        return new Vector3(
            Get().HybridMultifractal(t, 15.73f, .58f),
            Get().HybridMultifractal(t, 63.94f, .58f),
            Get().HybridMultifractal(t, 0.2f, .58f));
    }

    // Return a random smoothed float with value ranging between -1 to 1
    public static float Get(float speed)
    {
        float t = Time.time * 0.01f * speed;
        // The extra 0.01 factor makes this change 100 times slower than GetVector3 at the same
        // speed.
        return Get().HybridMultifractal(t * 0.01f, 15.7f, .65f);
    }

    /// <summary>
    /// Lazily creates one noise instance that all callers share.
    /// </summary>
    static FractalNoise Get()
    {
        if (s_Noise == null)
        {
            s_Noise = new FractalNoise(1.27f, 2.04f, 8.36f);
        }
        return s_Noise;
    }
}
