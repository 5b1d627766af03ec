// Stand-in for the Standard Assets Perlin noise class: classic gradient (Perlin) noise in three
// dimensions, smooth values in about -1..1.
using System;

public class Perlin
{
	// The lattice's hashing table: a shuffle of 0..255, repeated so indices up to 511 need no wrap.
	readonly int[] permutation = new int[512];

	public Perlin()
	{
		int[] shuffle = new int[256];
		for (int i = 0; i < 256; i++) shuffle[i] = i;
		Random rng = new Random(1);
		for (int i = 255; i > 0; i--) {
			int j = rng.Next(i + 1);
			int swap = shuffle[i];
			shuffle[i] = shuffle[j];
			shuffle[j] = swap;
		}
		for (int i = 0; i < 512; i++) permutation[i] = shuffle[i & 255];
	}

	/// <summary>The noise at a point: 0 on every lattice point, changing smoothly in between.</summary>
	public float Noise(float x, float y, float z)
	{
		int xi = (int)Math.Floor(x), yi = (int)Math.Floor(y), zi = (int)Math.Floor(z);
		double fx = x - xi, fy = y - yi, fz = z - zi;
		xi &= 255; yi &= 255; zi &= 255;
		double u = Fade(fx), v = Fade(fy), w = Fade(fz);

		int a = permutation[xi] + yi, aa = permutation[a] + zi, ab = permutation[a + 1] + zi;
		int b = permutation[xi + 1] + yi, ba = permutation[b] + zi, bb = permutation[b + 1] + zi;

		double x0 = Lerp(u, Gradient(permutation[aa], fx, fy, fz), Gradient(permutation[ba], fx - 1, fy, fz));
		double x1 = Lerp(u, Gradient(permutation[ab], fx, fy - 1, fz), Gradient(permutation[bb], fx - 1, fy - 1, fz));
		double x2 = Lerp(u, Gradient(permutation[aa + 1], fx, fy, fz - 1), Gradient(permutation[ba + 1], fx - 1, fy, fz - 1));
		double x3 = Lerp(u, Gradient(permutation[ab + 1], fx, fy - 1, fz - 1), Gradient(permutation[bb + 1], fx - 1, fy - 1, fz - 1));
		return (float)Lerp(w, Lerp(v, x0, x1), Lerp(v, x2, x3));
	}

	// 6t^5 - 15t^4 + 10t^3: eases each cell so the noise has no creases at the cell walls.
	static double Fade(double t) { return t * t * t * (t * (t * 6 - 15) + 10); }

	static double Lerp(double t, double a, double b) { return a + t * (b - a); }

	// The dot product of the offset with one of twelve cube-edge directions picked by the hash.
	static double Gradient(int hash, double x, double y, double z)
	{
		int h = hash & 15;
		double u = h < 8 ? x : y;
		double v = h < 4 ? y : (h == 12 || h == 14 ? x : z);
		return ((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? v : -v);
	}
}
