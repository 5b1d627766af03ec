/*
 * Draws a jagged laser as 30 particles along the segment from startPoint to endPoint and shakes
 * them each frame with Perlin noise. It also linecasts along that segment every frame and
 * dispatches HIT, with hitCollider set, whenever something blocks it.
 */
using UnityEngine;

public class LaserShooter : UnityEvent
{
	
	public const string HIT = "hit";
	
	public Vector3 startPoint;
	public Vector3 endPoint;
	public Collider hitCollider;
	
	Perlin noise;
	float oneOverZigs;
	int zigs = 30;
	float speed = 1.0f;
	float scale = 0.3f;
	
	Particle[] particles;
	
	void Start()
	{
		oneOverZigs = 1.0f / zigs;
		GetComponent<ParticleEmitter>().Emit(zigs);
		particles = particleEmitter.particles;
	}
	
	void Update()
	{
		if(noise == null) noise = new Perlin();  
		float timex = Time.time * speed * 0.1365143f;
		float timey = Time.time * speed * 1.21688f;
		float timez = Time.time * speed * 2.5564f;
		
		for(int i = 0; i < zigs; i++)
		{
			// Particle i sits at fraction i/30 along the line, and its noise offset is scaled by
			// the same fraction. So i=0 stays fixed at startPoint, and i=15 moves at most 0.5·0.3
			// = 0.15 times the noise value.
			Vector3 position = Vector3.Lerp(startPoint, endPoint, oneOverZigs * i );
			Vector3 offset = new Vector3( noise.Noise(timex + position.x, timex + position.y, timex + position.z),
								noise.Noise(timey + position.x, timey + position.y, timey + position.z),
								noise.Noise(timez + position.x, timez + position.y, timez + position.z));;
			position += (offset * scale * ((float)i * oneOverZigs));        
			particles[i].position = position;
			particles[i].color = Color.white;
			// Setting energy to 1 every frame keeps the 30 particles emitted in Start from
			// expiring.
			particles[i].energy = 1.0f;
		}
		
		particleEmitter.particles = particles;
		
		RaycastHit hit = new RaycastHit();
		
		if(Physics.Linecast(startPoint, endPoint, out hit))
		{
			hitCollider = hit.collider;
			
			// Fires on every frame the segment is blocked, not only on the first contact.
			dispatchEvent(HIT);
		}
	}
}
