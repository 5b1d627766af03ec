/*
 * Puts two spheres at random whole-number x and z from 0 to 9 and a third where the line through
 * them meets z = 0. It logs the distance from the second sphere to the third and draws the axes
 * and both segments each frame.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	
	GameObject p0;
	GameObject p1;
	GameObject p2;
	
	// Use this for initialization
	void Start () {
		
		GameObject tempP0 = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		tempP0.transform.position = new Vector3(Random.Range(0, 10), 0.0f, Random.Range(0,10));
		tempP0.name = "p0";
		p0 = tempP0;
		
		GameObject tempP1 = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		tempP1.transform.position = new Vector3(Random.Range(0, 10), 0.0f, Random.Range(0,10));
		tempP1.name = "p1";
		p1 = tempP1;
		
		GameObject tempP2 = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		tempP2.transform.position = getPointOnLine(p0.transform.position, p1.transform.position, 0.0f);
		tempP2.name = "p2";
		p2 = tempP2;
		
		
		Debug.Log(Vector3.Distance(p1.transform.position, p2.transform.position));
	}
	
	Vector3 getPointOnLine(Vector3 point0, Vector3 point1, float z){
		float x, y;
		
		// t is how far along the line from p0 to p1 the target z lies; p0 (2,0,4), p1 (6,0,8) and
		// z 0 give t -1 and the point (-2,0,0).
		float t = (z - point0.z) / (point1.z - point0.z);
		
		x = t * (point1.x - point0.x) + point0.x;
		y = t * (point1.y - point0.y) + point0.y;
		
		return new Vector3(x, y, z);
	}
	
	// Update is called once per frame
	void Update () {
		
		Debug.DrawLine(new Vector3(0, 0, -20), new Vector3(0, 0, 20), Color.red);
		Debug.DrawLine(new Vector3(-20, 0, 0), new Vector3(20, 0, 0), Color.red);
		
		Debug.DrawLine(p0.transform.position, p1.transform.position, Color.red);
		Debug.DrawLine(p1.transform.position, p2.transform.position, Color.red);		
	}
}
