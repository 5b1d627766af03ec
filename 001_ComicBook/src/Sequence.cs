using UnityEngine;
using ALVITIA.Apex.ColdGUI;

public class Sequence : MonoBehaviour {

	public Texture2D[] images;
	public float period = 0.1F;
	GUIImage myImg;
	private float cTime;
	private int cCount;
	// Use this for initialization
	void Start () {
		myImg =  GetComponent<GUIImage>();
		myImg.Source = images[0];
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time - cTime >= period)
		{
			cTime = Time.time;
			cCount ++;
			// Wraps back to the first frame after the last one, e.g. with 4 images frames run
			// 0,1,2,3,0.
			if(cCount == images.Length)
				cCount = 0;
			
			myImg.Source = images[cCount];
		}
	}
}
