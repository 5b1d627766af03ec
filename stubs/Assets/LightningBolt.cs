// Stand-in for the Standard Assets LightningBolt script: a bolt from fromTarget (or this object) to
// target, its points jittered by Perlin noise every frame while enabled; nothing is drawn.
using UnityEngine;

public class LightningBolt : MonoBehaviour
{
	/// <summary>Where the bolt starts; this object when not set.</summary>
	public Transform fromTarget;
	/// <summary>Where the bolt ends; the bolt is not formed while it is not set.</summary>
	public Transform target;

	int zigs = 100;
	float speed = 1f;
	float scale = 1f;
	Perlin noise;
	Vector3[] points;

	void Update()
	{
		if (target == null) return;
		if (noise == null) noise = new Perlin();
		if (points == null) points = new Vector3[zigs];

		Vector3 start = fromTarget != null ? fromTarget.position : transform.position;
		Vector3 end = target.position;
		// Each axis samples the noise at its own rate, so the three components do not move in step.
		float timex = Time.time * speed * 0.1365143f;
		float timey = Time.time * speed * 1.21688f;
		float timez = Time.time * speed * 2.5564f;
		float oneOverZigs = 1f / zigs;
		for (int i = 0; i < zigs; i++) {
			Vector3 position = Vector3.Lerp(start, end, oneOverZigs * i);
			Vector3 offset = new Vector3(noise.Noise(timex + position.x, timex + position.y, timex + position.z),
				noise.Noise(timey + position.x, timey + position.y, timey + position.z),
				noise.Noise(timez + position.x, timez + position.y, timez + position.z));
			points[i] = position + offset * scale * (i * oneOverZigs);
		}
	}
}
