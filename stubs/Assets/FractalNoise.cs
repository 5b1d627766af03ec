// Stand-in for the Standard Assets FractalNoise class: Perlin noise summed over octaves (Musgrave's
// hybrid multifractal), for smooth random motion.
using System;

public class FractalNoise
{
	readonly Perlin noise = new Perlin();
	readonly float lacunarity;
	readonly float octaves;
	// The weight of each octave: lacunarity ^ (-H * octave).
	readonly float[] exponents;

	/// <summary>inH: how fast finer octaves fade (the fractal increment); inLacunarity: the frequency
	/// step from one octave to the next; inOctaves: how many octaves, the fraction of the last one
	/// counting partly.</summary>
	public FractalNoise(float inH, float inLacunarity, float inOctaves)
	{
		lacunarity = inLacunarity;
		octaves = inOctaves;
		exponents = new float[(int)inOctaves + 1];
		double frequency = 1.0;
		for (int i = 0; i < exponents.Length; i++) {
			exponents[i] = (float)Math.Pow(frequency, -inH);
			frequency *= inLacunarity;
		}
	}

	/// <summary>The hybrid multifractal at (x, y): each octave is weighted by the octaves before it, so
	/// smooth areas stay smooth and rough ones get rougher. offset shifts the noise before weighting.</summary>
	public float HybridMultifractal(float x, float y, float offset)
	{
		float result = (noise.Noise(x, y, 0f) + offset) * exponents[0];
		float weight = result;
		x *= lacunarity;
		y *= lacunarity;
		int i;
		for (i = 1; weight > 0.001f && i < (int)octaves; i++) {
			if (weight > 1f) weight = 1f;
			float signal = (noise.Noise(x, y, 0f) + offset) * exponents[i];
			result += weight * signal;
			weight *= signal;
			x *= lacunarity;
			y *= lacunarity;
		}
		float remainder = octaves - (int)octaves;
		if (remainder > 0f && i < exponents.Length) result += remainder * noise.Noise(x, y, 0f) * exponents[i];
		return result;
	}
}
