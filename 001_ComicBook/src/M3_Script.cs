/*
 * Builds the mission's branching platform maze, plays or skips the intro cutscene, and ends the
 * mission once both teleporters are occupied. Start resets the shared pressure-plate counter.
 * InitTask then grows a binary tree of 33 platform nodes, and SetCorrectPath picks a random
 * four-step route, prunes the branches off it and decorates each junction on the route with a
 * picture, road signs and pressure plates. Intro plays only until DataMissions.introM3 is set;
 * later loads go straight to InitChars. LateUpdate polls the two teleporter flags and starts Done,
 * which tweens the teleporter lights, fades to white and loads mission_4.
 */
using UnityEngine;
using System.Collections;
using ALVITIA.Apex.ColdGUI;

public class M3_Script : MonoBehaviour {
	
	public GameObject platform;
	public GameObject platformLight;
	/// <summary>
	/// SetCorrectPath fills this with the node entered at each of the four steps; slot 3 is the
	/// final node, which is destroyed once the end platform is placed on it.
	/// </summary>
	public GameObject [] corrects = new GameObject [4];
	
	/// <summary>
	/// Holds every node in heap order: the children of platforms[i] sit at 2i+1 and 2i+2. InitTask
	/// relies on this when it expands platforms[i] after the earlier pairs were appended.
	/// </summary>
	private ArrayList platforms = new ArrayList();
	/// <summary>
	/// Holds the junction of each step and the direction taken from it; the index matches corrects.
	/// </summary>
	private Nod [] correctNodes = new Nod[4];
	
	public AudioClip M3_StartSound;
	public AudioClip M3_BackSound;
	
	private GameObject Boy,Girl;
	private bool isDone;
	
	private struct Nod
	{
		public GameObject node;
		public Direction direction;
	};
	
	private enum Direction 
	{ 
		Left = 0,
		Right
	};
	
	private struct PlatformPare
	{
		public PlatformPare(M3_Node _node1, M3_Node _node2)
		{
			node1   = _node1;
			node2 = _node2;
		}
		public M3_Node node1;
		public M3_Node node2;
	};
	
	void Start () 
	{
		// M3_PresurePlate stores each newly entering object at this index of
		// lastTriggersPlatforms, so the count starts over on every load of the scene.
		DataMissions.Instance.cTrigger = 0;
		InitTask();		
		// Intro sets introM3 at its end, so a reload skips the cutscene.
		if (!DataMissions.Instance.introM3)
		{
			StartCoroutine(Intro());
		}
		else
		{
			InitChars();
		}
		HelpTask();
	}
	//Init scene task with teksts
	private void HelpTask()
	{
		// The level name is parsed as the task number after its first eight characters, e.g.
		// "mission_3" gives 3. A tail that is not a number makes Convert.ToInt32 throw.
		GameObject.Find("InGameMenuRoot/HelpGrp/label").GetComponent<GUILabel>().Text = "          " + HandlingXML.ReadFromXML
			(DataMissions.Instance.XMLPath + DataMissions.Instance.language + "-" +
				DataMissions.Instance.softName + ".xml", 
				"/language/task_missions/task",
				System.Convert.ToInt32(Application.loadedLevelName.Substring(8)));		
	}
	
	/// <summary>
	/// Does the same character and gear setup as Intro, but with the mission music, direct camera
	/// control and a fade out from white instead of the cutscene.
	/// </summary>
	private void InitChars()
	{
		//init background music
		GameObject.Find("SOUNDS/Background").audio.clip = M3_BackSound;
		GameObject.Find("SOUNDS/Background").audio.Play();
		//init characters visualisations
		Boy  = PlayerMethods.Instance.InitBoy(GameObject.Find("boy_0").transform);
		Girl = PlayerMethods.Instance.InitGirl(GameObject.Find("girl_0").transform);
		PlayerMethods.Instance.AnimateGO(Boy,"Idle",WrapMode.Loop);
		PlayerMethods.Instance.AnimateGO(Girl, "Idle", WrapMode.Loop);
		
		PlayerMethods.Instance.SetBracer();
		PlayerMethods.Instance.SetBelt();
		
		PlayerMethods.Instance.SetCamera(true);
		CharacterManager.Instance.SwitchCharacter();
		
		FadeScreen.Instance.FadeOut(string.Empty, "white");
		FadeSound.Instance.FadeIn();
	}
	
	//crate prefabs bew nodes
	private GameObject CreateNodePrefab()
	{
		GameObject leaf  = Instantiate(platform) as GameObject;
		GameObject light = Instantiate(platformLight)as GameObject;
		leaf.AddComponent<M3_Node>();
		// CreateChildren places the two child nodes on these spawn points.
		leaf.GetComponent<M3_Node>().rightConector = leaf.transform.FindChild("right_road/spawn");
		leaf.GetComponent<M3_Node>().leftConector  = leaf.transform.FindChild("left_road/spawn");
		foreach(Transform t in leaf.transform.FindChild("decor"))
			if(t.name.Contains("pPlane"))
		{
			t.gameObject.layer = 2; //Ignore Raycast
			t.renderer.enabled = false;
		}
	
		// Scans every GameObject in the scene, not just this leaf, so each call also reprocesses
		// the plates of all nodes made before. The plates must be triggers for M3_PresurePlate's
		// OnTrigger callbacks.
		foreach(GameObject go in FindObjectsOfType(typeof(GameObject)) as GameObject[])
		{
			if(go.name == "trigger_presure_plate")
			{
				go.renderer.enabled   = false;
				go.collider.isTrigger = true;
			}
		}
		
		light.transform.parent        = leaf.transform;
		light.transform.localPosition = Vector3.zero;
		
		return leaf;
	}
	//create nodes
	private void InitTask()
	{
		M3_Node root = CreateNodePrefab().GetComponent<M3_Node>();
		root.transform.position = Vector3.zero;
		root.tag  = "Node";
		root.name = "Node0";
		platforms.Add(root);
		// The root is marked correct by hand because SetCorrectPath only marks the children it
		// walks into, and its pruning keeps the children of correct nodes.
		root.correct = true;
		
		// Passes i = 0..14 give the first four levels their children, and i = 15 adds two children
		// to the first node of the fifth level, for 33 nodes in all; the four-step route only
		// needs the first five levels.
		for(int i=0; i<16; i++)
		{
			PlatformPare pare = CreateChildren(platforms[i] as M3_Node);
			platforms.Add(pare.node1);
			// The name is the list count right after the add, one above the node's index, so the
			// root's children become Node2 and Node3.
			pare.node1.name = "Node"+platforms.Count;
			pare.node1.tag  = "Node";
			
			platforms.Add(pare.node2);
			pare.node2.name = "Node"+platforms.Count;
			pare.node2.tag  = "Node";
			
			(platforms[i] as M3_Node).directChildren[0] = pare.node1;
			(platforms[i] as M3_Node).directChildren[1] = pare.node2;
		}
		SetCorrectPath();
	}
	
	private PlatformPare CreateChildren(M3_Node parent)
	{
		M3_Node leaf1 = CreateNodePrefab().GetComponent<M3_Node>();
		M3_Node leaf2 = CreateNodePrefab().GetComponent<M3_Node>();
		
		leaf1.transform.parent = parent.transform;
		leaf2.transform.parent = parent.transform;
		// directChildren[0] sits on the parent's right road turned +45 degrees, directChildren[1]
		// on the left road turned -45; SetCorrectPath treats index 0 as Direction.Right.
		leaf1.transform.position = parent.rightConector.transform.position;
		leaf2.transform.position = parent.leftConector.transform.position;
		leaf1.transform.localEulerAngles = new Vector3(0,45,0);
		leaf2.transform.localEulerAngles = new Vector3(0,-45,0);
		leaf1.parentLeaf = parent;
		leaf2.parentLeaf = parent;
		
		return new PlatformPare(leaf1,leaf2);
	}
	
	private void SetCorrectPath()
	{
		M3_Node temp  = platforms[0] as M3_Node;
		Randomizer rs = new Randomizer(1,100);
		for(int i=0;i<4;i++)
		{
			// A roll of 50 or less goes right, anything else left. The chosen child is marked
			// correct and becomes the next junction, so corrects[3] lies four levels below the
			// root.
			int rStep = rs.getSemi();
			if(rStep<=50)
			{
				correctNodes[i].direction = Direction.Right;
				correctNodes[i].node      = temp.gameObject;
				temp.directChildren[0].correct = true;
				temp = temp.directChildren[0];
			}
			else
			{
				correctNodes[i].direction = Direction.Left;
				correctNodes[i].node      = temp.gameObject;
				temp.directChildren[1].correct = true;
				temp = temp.directChildren[1];
			}

			corrects[i] = temp.gameObject;
		}
		// Index 0 is skipped because the root has no parentLeaf. Only the root and both children
		// of each correct node survive. Touching a node already removed with its destroyed parent
		// throws, and the empty catch skips that node.
		for(int i=1;i<platforms.Count;i++)
		{
			M3_Node t = platforms[i] as M3_Node;
			if(!t.parentLeaf.correct)
			{
				try
				{
					DestroyImmediate(t.gameObject);
				}
				catch{}
			}
		}
	
		GameObject [] resultNodes = GameObject.FindGameObjectsWithTag("Node");
		foreach(GameObject go in resultNodes)
		{
		  	go.transform.FindChild("left_road/rotor").gameObject.AddComponent<M3_LaserPropeller>();
			go.transform.FindChild("right_road/rotor").gameObject.AddComponent<M3_LaserPropeller>();
		}
		//checking for 4 corrects nodes ==  4 milestone nodes
		Randomizer rTexture = new Randomizer(0,9);
		for(int i=0;i<correctNodes.Length;i++)
		{
			// With textureNr 4 and a route going right, the right road shows m3_41 and the left
			// road m3_40, so the road to take always gets the texture ending in 1. Only the other
			// road's plate_4 is renamed InvisiblePlate.
			int textureNr = rTexture.getRandom();
			correctNodes[i].node.transform.FindChild("picture").renderer.material.mainTexture = Resources.Load("m3_"+textureNr) as Texture2D;
			correctNodes[i].node.transform.FindChild("picture").renderer.material.shader      = Shader.Find("Transparent/Diffuse");
			if(correctNodes[i].direction == Direction.Right)
			{
				correctNodes[i].node.transform.FindChild("right_road/Text_field").renderer.material.mainTexture = Resources.Load("m3_"+textureNr+"1") as Texture2D;
				correctNodes[i].node.transform.FindChild("left_road/Text_field").renderer.material.mainTexture  = Resources.Load("m3_"+textureNr+"0") as Texture2D;
				foreach(Transform t in correctNodes[i].node.transform.FindChild("left_road/bridge_plates").transform)
				{
					if(t.name == "plate_4")
					{
						t.name = "InvisiblePlate";
					}
				}
			}	
			else
			{
				correctNodes[i].node.transform.FindChild("right_road/Text_field").renderer.material.mainTexture = Resources.Load("m3_"+textureNr+"0") as Texture2D;
				correctNodes[i].node.transform.FindChild("left_road/Text_field").renderer.material.mainTexture = Resources.Load("m3_"+textureNr+"1") as Texture2D;
				foreach(Transform t in correctNodes[i].node.transform.FindChild("right_road/bridge_plates").transform)
				{
					if(t.name == "plate_4")
					{
						t.name = "InvisiblePlate";
					}
				}
			}
			correctNodes[i].node.transform.FindChild("right_road/Text_field").renderer.material.shader = Shader.Find("Particles/Additive");
			correctNodes[i].node.transform.FindChild("left_road/Text_field").renderer.material.shader  = Shader.Find("Particles/Additive");
			
			// Only junctions on the route get pressure-plate scripts, on both roads, so points and
			// the trigger count come only from these plates.
			correctNodes[i].node.transform.FindChild("right_road/presure_plate/trigger_presure_plate").gameObject.AddComponent<M3_PresurePlate>();
			correctNodes[i].node.transform.FindChild("left_road/presure_plate/trigger_presure_plate").gameObject.AddComponent<M3_PresurePlate>();
		
		}
		// The end platform is placed on the last route node and turned 180 degrees. It is detached
		// again before Destroy so it is not removed along with that node.
		GameObject end = GameObject.Find("M3_end_platfrom");
		end.transform.parent = corrects[3].transform;
		end.transform.position = corrects[3].transform.position;
		end.transform.eulerAngles = corrects[3].transform.eulerAngles+ new Vector3(0f,180f,0f);
		end.transform.parent = null;
		
		//hide last platform trigger
		Destroy(corrects[3]);
	}
	
	void LateUpdate()
	{
		//  Task is done
		if(!isDone && DataMissions.Instance.isInTeleportOne && DataMissions.Instance.isInTeleportTwo)
		{
			// Done sets isDone before its first yield, and StartCoroutine runs up to that yield at
			// once, so this starts only once while both flags stay set.
			StartCoroutine(Done());
		}
	}
	private IEnumerator Intro()
	{
		//Menubar deactivating
		MissionGUIRoot.Instance.setEnabled(false);
		MissionGUIRoot.Instance.setVisisble(false);
		InGameMenu.menuEnabled = false;
		
		GameObject.Find("SOUNDS/Background").audio.clip = M3_StartSound;
		GameObject.Find("SOUNDS/Background").audio.Play();
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_start"));
		//init characters visualisations
		Boy  = PlayerMethods.Instance.InitBoy(GameObject.Find("boy_0").transform);
		Girl = PlayerMethods.Instance.InitGirl(GameObject.Find("girl_0").transform);
	    PlayerMethods.Instance.AnimateGO(Boy,"Idle",WrapMode.Loop);
		PlayerMethods.Instance.AnimateGO(Girl, "Idle", WrapMode.Loop);

		PlayerMethods.Instance.SetBracer();
		PlayerMethods.Instance.SetBelt();	
		FadeSound.Instance.FadeIn();
		
		// The waits of each dialog add up to its clip length, e.g. 1.5 s plus v_m3_G0.length - 1.5
		// s, so each line starts as the previous clip ends.
		yield return new WaitForSeconds(0.5f);
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject,GameObject.Find("cam_0"),5);
		yield return new WaitForSeconds(5f);
		
		//Girl dialog representing of mission and purpose
		M3_VoiceStorage.Instance.PlaySound(Girl.transform.FindChild("SoundVoices").gameObject, M3_VoiceStorage.Instance.v_m3_G0);
		PlayerMethods.Instance.AnimateGO(Girl,"Talking");
		PlayerMethods.Instance.AnimateGO(Boy, "Idle");
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject,GameObject.Find("cam_0"));
		yield return new WaitForSeconds(1.5f);
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject,GameObject.Find("cam_3"));
		yield return new WaitForSeconds(M3_VoiceStorage.Instance.v_m3_G0.length-1.5f);
		
		//Boy dialog what he must to do
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject,GameObject.Find("cam_1"));		
		M3_VoiceStorage.Instance.PlaySound(Boy.transform.FindChild("SoundVoices").gameObject, M3_VoiceStorage.Instance.v_m3_B0);
		PlayerMethods.Instance.AnimateGO(Girl, "Idle");
		PlayerMethods.Instance.AnimateGO(Boy,"Talking");
		yield return new WaitForSeconds(1f);
	    PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_2"));
		yield return new WaitForSeconds(1.5f);
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_1"));		
		yield return new WaitForSeconds(M3_VoiceStorage.Instance.v_m3_B0.length-2.5f);
		
		//Girls dialog what she must to do
		M3_VoiceStorage.Instance.PlaySound(Girl.transform.FindChild("SoundVoices").gameObject, M3_VoiceStorage.Instance.v_m3_G1);
		PlayerMethods.Instance.AnimateGO(Girl,"Talking");
		PlayerMethods.Instance.AnimateGO(Boy, "Idle");
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_0"));
		yield return new WaitForSeconds(1f);
	    PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_3"));
		yield return new WaitForSeconds(M3_VoiceStorage.Instance.v_m3_G1.length-1f);
		
		//Task start play 
		EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_StartMission);
		
		//background music
        GameObject.Find("SOUNDS/Background").audio.clip = M3_BackSound;
		GameObject.Find("SOUNDS/Background").audio.Play();
		
		PlayerMethods.Instance.AnimateGO(Boy,"Idle",WrapMode.Loop);
		PlayerMethods.Instance.AnimateGO(Girl, "Idle", WrapMode.Loop);
		PlayerMethods.Instance.SetCamera(true);
		CharacterManager.Instance.SwitchCharacter();
		DataMissions.Instance.introM3 = true;
		
		//turn on menu after intro
		MissionGUIRoot.Instance.setEnabled(true);
		MissionGUIRoot.Instance.setVisisble(true);
		InGameMenu.menuEnabled = true;
	}
	
	private IEnumerator Done()
	{
		//TASK IS DONE 
		//deactivating menubar
		MissionGUIRoot.Instance.setEnabled(false);
		MissionGUIRoot.Instance.setVisisble(false);
		InGameMenu.menuEnabled = false;
		
		//play sound
		EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_Teleport);
		
		isDone = true;
		// iTween calls ChangeLightIntensity and ChangeLightRange by name on each update. Both
		// teleporters start from TeleporterOne's values and reach 8 and 600 after one second.
		iTween.ValueTo(gameObject,iTween.Hash("from",GameObject.Find("TeleporterOne/light").light.intensity,"to",8,"time",1,"onUpdate","ChangeLightIntensity"));
		iTween.ValueTo(gameObject,iTween.Hash("from",GameObject.Find("TeleporterOne/light").light.range,"to",600,"time",1,"onUpdate","ChangeLightRange"));
		PlayerMethods.Instance.SetCamera(false);
		CharacterManager.Instance.IsCharacterEnable = false;
		
		// Waits for the length of the clip on this object's AudioSource before fading; the menu is
		// turned back on just before mission_4 loads.
		yield return new WaitForSeconds(gameObject.audio.clip.length);
		FadeScreen.Instance.FadeIn(string.Empty, "white");
		FadeSound.Instance.FadeOut();
		yield return new WaitForSeconds(1.5f);
		
		//turn on menu 
		MissionGUIRoot.Instance.setEnabled(true);
		MissionGUIRoot.Instance.setVisisble(true);
		InGameMenu.menuEnabled = true;
		Application.LoadLevel("mission_4");
	}
	
	private void ChangeLightIntensity(float value)
	{
		GameObject.Find("TeleporterOne/light").light.intensity = value;
		GameObject.Find("TeleporterTwo/light").light.intensity = value;
	}
	
	private void ChangeLightRange(float value)
	{
		GameObject.Find("TeleporterOne/light").light.range = value;
		GameObject.Find("TeleporterTwo/light").light.range = value;
	}
}
