/*
 * Draws a jittering beam from 30 particles emitted once in Start. Each frame the particles are
 * laid from the object's position to an end point fixed 3 units ahead, displaced by time-varying
 * Perlin noise and written back to the emitter, and the mission's bracer flag is set.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleEmitter))]
public class LaserShot : MonoBehaviour
{
	public Vector3 startPoint;
	public Vector3 endPoint;
	private Perlin noise;
	private float oneOverZigs;
	private Particle[] particles;
	private int zigs = 30;
	private float speed = 1f;
	private float scale = 0.3f;
	
	void Start()
	{
		oneOverZigs = 1f/zigs;

		GetComponent<ParticleEmitter>().Emit(zigs); 
		particles = particleEmitter.particles;
	}
	
	void OnEnable()
	{
		// The end point is computed only once per enable, so the far end stays put while the start
		// follows the object.
		endPoint = transform.TransformPoint(0f, 0f, 3f);
	}
	
	void LateUpdate()
	{
		if (noise == null)
		{
			noise = new Perlin();
		}
		float timex = Time.time * speed * 0.1365143f;
		float timey = Time.time * speed * 1.21688f;
		float timez = Time.time * speed * 2.5564f;
		
		startPoint = transform.position;
		
		for (int i=0; i<zigs; i++)
		{
			Vector3 position = Vector3.Lerp(startPoint, endPoint, oneOverZigs * (float)i);
			Vector3 offset = new Vector3(noise.Noise(timex + position.x, timex + position.y, timex + position.z),noise.Noise(timey + position.x, timey + position.y, timey + position.z),noise.Noise(timez + position.x, timez + position.y, timez + position.z));
			// Displacement grows along the beam: particle 0 gets none, and particle 15 gets 0.5 ×
			// 0.3 = 0.15 of the noise.
			position += (offset * scale * ((float)i * oneOverZigs));
			particles[i].position = position;
			particles[i].color = Color.white;

			// Energy is reset to full each frame so the particles do not expire.
			particles[i].energy = 1.0f;
		}
		DataMissions.Instance.isBracerActiv = true;
		particleEmitter.particles = particles;
	}
}
