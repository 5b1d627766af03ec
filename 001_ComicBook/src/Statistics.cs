/*
 * Debug overlay that, on being enabled, takes one sample of the scene (objects with a Renderer,
 * how many are visible, mesh triangles and vertices) and of the screen resolution. It then updates
 * frame timing about once a second and draws everything in an IMGUI window. It switches itself off
 * about ten seconds after being enabled, and enabling it again runs OnEnable, which takes a new
 * sample.
 */
using UnityEngine;

public class Statistics : MonoBehaviour {
    //WIN.WIN VARIABLES
    private int windowWidth = 350;
    private int windowHeight = 210;

    //GRAPHICS
	private int startTime;
	private float lastInterval;

    private float updateInterval = 1.0F;
    private int frames = 0;
    private string FPS;

    private int rendererObj;
    private GameObject[] allObjects;
    private int allRenderedObj;
    private int allVisibleObj;
    private int tris;
    private int verts;
    private string resolution;

	void OnEnable () 
	{
		// Stored as whole seconds so Update can compare it with the rounded current time.
		startTime = Mathf.RoundToInt(Time.time);
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
		GetData();
	}

	void Update()
	{
		FramePerSecond();

		// Equality on rounded seconds, so the disable happens in a frame whose rounded Time.time
		// is exactly startTime + 10.
		if (startTime + 10 == Mathf.RoundToInt(Time.time))
			enabled = false;
	}

	void GetData () 
	{
		RendererObjects();
		GetTrianglesAndVerts();
		ScreenResolution();
	}

	void FramePerSecond()
	{
		++frames;
		var timeNow = Time.realtimeSinceStartup;
		// Frames are counted until more than updateInterval of real time has passed, then turned
		// into a rate and the counter restarts.
		if (timeNow > lastInterval + updateInterval)
		{
			// For example, 60 frames over 1.02 s give 58.8 FPS and 1000 / 58.8 ≈ 17.0 ms/frame;
			// the Max guard keeps the division finite when fps is 0.
			float fps = frames/(timeNow-lastInterval);
			float ms = 1000f/Mathf.Max(fps, 0.00001f);
			FPS = ms.ToString("f1")+"ms/frame  ("+fps.ToString("f1")+"FPS)";
			frames = 0;
			lastInterval = timeNow;
		}
	}

	void RendererObjects()
	{
		rendererObj = 0;
		allVisibleObj = 0;
		allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach (GameObject Object in allObjects) 
		{	
			var objRenderer = Object.GetComponent<Renderer>();
			
			if(objRenderer) 
			{
				rendererObj++;

				if (objRenderer.isVisible)
					allVisibleObj++;
			}
		}
		allRenderedObj = rendererObj;
	}

	void GetTrianglesAndVerts()
	{
		tris = 0;
		verts = 0;
        allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        foreach (GameObject Object in allObjects) 
		{    
            if(Object.GetComponent<MeshFilter>() != null)
            {
                // The triangles array holds three vertex indices per triangle; a cube mesh with 36
                // indices and 24 vertices adds 12 triangles and 24 vertices.
                tris = tris + Object.GetComponent<MeshFilter>().mesh.triangles.Length / 3;
                verts = verts + Object.GetComponent<MeshFilter>().mesh.vertices.Length;
            }        
        }
	}

	void ScreenResolution()
	{
		// Reports Screen.currentResolution, the display mode, which can differ from the game
		// window size.
		resolution = Screen.currentResolution.width+"x"+Screen.currentResolution.height;
	}

	void SystemData()
	{

	}

    void OnGUI()
    { 
		// OnGUI runs for every GUI event, so the window and its labels are drawn each time; FPS
		// stays empty until the first one-second interval has passed.
		GUI.Window(0, new Rect(10, 10, windowWidth, windowHeight),  StatisticsWIN, "Statistics");
    }

    void StatisticsWIN(int winID)
    {
        // Alignment is set on the shared GUI.skin label style, so each label sets it first, and
        // the last setting also applies to labels drawn elsewhere afterwards.
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		GUI.Label(new Rect (10, 20, windowWidth, 25), "Graphics:");
		
        GUI.skin.label.alignment = TextAnchor.MiddleRight;
		// A right-aligned label with x -10 and full window width ends 10 px before the window's
		// right edge, matching the 10 px left margin.
		GUI.Label(new Rect (-10, 20, windowWidth, 25), FPS);

        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        GUI.Label(new Rect (10, 40, windowWidth, 25), "Renderer Objects: "+ allRenderedObj.ToString());
		
		GUI.skin.label.alignment = TextAnchor.MiddleRight;
			GUI.Label(new Rect (-10, 40, windowWidth, 25), "Visble Objects: "+ allVisibleObj.ToString());

       	GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		GUI.Label(new Rect (10, 60, windowWidth, 25), "Tris: "+ tris.ToString());
		
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		GUI.Label(new Rect (10, 80, windowWidth, 25), "Verts: "+ verts.ToString());

		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			GUI.Label(new Rect (10, 100, windowWidth, 25), "Resolution: " + resolution);

        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			GUI.Label(new Rect(10, 120, windowWidth, 25), "OS: "+ SystemInfo.operatingSystem);
			
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			GUI.Label(new Rect(10, 140, windowWidth, 25), "CPU: "+ SystemInfo.processorType);
			
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			GUI.Label(new Rect(10, 160, windowWidth, 25), "RAM: "+ SystemInfo.systemMemorySize);
			
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			GUI.Label(new Rect(10, 180, windowWidth, 25), "GPU: "+ SystemInfo.graphicsDeviceName);
		}
}
