/*
 * Spawns a meteor every 0.7 s at a random point on a plane 195 units in front of the camera and
 * tweens it past the rocket to z = -5. It destroys the meteor when the tween ends. The spawn range
 * comes from the screen corners projected to that depth in Start.
 */
using UnityEngine;
using System.Collections;

public class M0_MeteorGen : MonoBehaviour 
{

	private const float meteorSpeed = 0.03f;
	private const float meteorSpeedUnit = 1f;

	public GameObject MeteorPrefab;
	public GameObject rocket;

	Vector3 farCorner1;
	Vector3 farCorner2;

	Randomizer farXRandom;
	Randomizer farYRandom;
	float lastTime = 0f;
	bool first = true;

	void Start () 
	{
		farCorner1 = Camera.main.ScreenToWorldPoint(new Vector3( 0, 0, 195f));
		farCorner2 = Camera.main.ScreenToWorldPoint(new Vector3( Screen.width, Screen.height, 195f));

		farXRandom = new Randomizer(Randomizer.normalizeFloat(farCorner1.x, 3), Randomizer.normalizeFloat(farCorner2.x, 3));
		farYRandom = new Randomizer(Randomizer.normalizeFloat(farCorner1.y, 3), Randomizer.normalizeFloat(farCorner2.y, 3));
	}

	public void generateMeteor ()
	{
		// The random value is divided by 1000 to give the world coordinate.
		float x = farXRandom.getRandom()/1000.0f;
		float y = farYRandom.getRandom()/1000.0f;
		float z = 195f;

		Vector3 startPos = new Vector3(x,y,z);
		// Aiming at z = -5 carries the meteor past the rocket rather than stopping it on the
		// rocket.
		Vector3 endPos = getPointOnLine(startPos, rocket.transform.position, -5);
		// Travel time grows with distance: 200 units × 0.03 gives 6 seconds.
		float timeItween = calcTime(Vector3.Distance(startPos, endPos));
		GameObject meteor = (GameObject)Instantiate(MeteorPrefab);

		meteor.transform.position = startPos;
		meteor.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		meteor.collider.isTrigger = true;
		Hashtable obj = new Hashtable();
		obj.Add("position", endPos);
		obj.Add("time", timeItween);
		obj.Add("easetype", iTween.EaseType.easeOutExpo);
		obj.Add("oncompletetarget", this.gameObject);
		obj.Add("oncomplete", "meteorDone");
		obj.Add("oncompleteparams", meteor);
		iTween.MoveTo(meteor, obj);
	}

	public void meteorDone(GameObject m)
	{
		Destroy(m);
	}

	void LateUpdate ()
	{
		if(first)
		{
			first = false;
			lastTime = Time.time;
			generateMeteor();
		}
		else
		{
		if (Time.time - lastTime >= 0.7)
		{
			generateMeteor();
			lastTime = Time.time;
		}
		}
		 
	}

	public float calcTime(float distance)
	{
		return (distance * meteorSpeed)/meteorSpeedUnit;
	}

	Vector3 getPointOnLine(Vector3 point0, Vector3 point1, float z)
	{
		float x,y;
		
		// Solves the line through both points for the given z: with point0.z = 195, point1.z = 0
		// and z = -5, t = 200/195 ≈ 1.03, just beyond point1.
		float t = (z - point0.z) / (point1.z - point0.z);
		
		x = t * (point1.x - point0.x) + point0.x;
		y = t * (point1.y - point0.y) + point0.y;
		
		return new Vector3(x, y, z);
	}
}
