// Stand-in for FractalNoise (Perlin gradient noise summed over octaves): hybrid multifractal of 2D gradient noise.
using System;

/// <summary>
/// Weights octave i by lacunarity^(-i*h) and shuffles its table from seed 1, so equal inputs give
/// equal values; each finer octave is scaled by the earlier ones' product, capped at 1.
/// </summary>
public class FractalNoise
{
	readonly float[] exponents;
	readonly float lacunarity, octaves;
	readonly int[] perm = new int[512];

	public FractalNoise (float h, float lacunarity, float octaves)
	{
		this.lacunarity = lacunarity;
		this.octaves = octaves;
		exponents = new float[(int)octaves + 1];
		for (int i = 0; i < exponents.Length; i++)
			exponents [i] = (float)Math.Pow (lacunarity, -i * h);
		var rng = new Random (1);
		int[] p = new int[256];
		for (int i = 0; i < 256; i++)
			p [i] = i;
		for (int i = 255; i > 0; i--) {
			int j = rng.Next (i + 1), t = p [i];
			p [i] = p [j];
			p [j] = t;
		}
		for (int i = 0; i < 512; i++)
			perm [i] = p [i & 255];
	}

	static float Fade (float t) { return t * t * t * (t * (t * 6 - 15) + 10); }

	float Grad (int ix, int iy, float dx, float dy)
	{
		double a = perm [perm [ix & 255] + (iy & 255)] * (Math.PI * 2 / 256);
		return (float)(Math.Cos (a) * dx + Math.Sin (a) * dy);
	}

	// Gradient noise in about -1..1, smooth in x and y.
	public float Noise (float x, float y)
	{
		int ix = (int)Math.Floor (x), iy = (int)Math.Floor (y);
		float fx = x - ix, fy = y - iy, u = Fade (fx), v = Fade (fy);
		float a = Grad (ix, iy, fx, fy) + (Grad (ix + 1, iy, fx - 1, fy) - Grad (ix, iy, fx, fy)) * u;
		float b = Grad (ix, iy + 1, fx, fy - 1) + (Grad (ix + 1, iy + 1, fx - 1, fy - 1) - Grad (ix, iy + 1, fx, fy - 1)) * u;
		return (a + (b - a) * v) * 1.41f;
	}

	public float HybridMultifractal (float x, float y, float offset)
	{
		float result = (Noise (x, y) + offset) * exponents [0], weight = result;
		int i;
		for (i = 1; i < (int)octaves; i++) {
			x *= lacunarity;
			y *= lacunarity;
			weight = Math.Min (weight, 1f);
			float signal = (Noise (x, y) + offset) * exponents [i];
			result += weight * signal;
			weight *= signal;
		}
		float rest = octaves - (int)octaves;
		if (rest > 0)
			result += rest * Noise (x * lacunarity, y * lacunarity) * exponents [i];
		return result - offset;
	}
}
