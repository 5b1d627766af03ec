/*
 * Prepares a level as it loads: Awake fills DataMissions with names and the XML folder, and Start
 * records the mission, sends and saves the score, clears both teleport flags and keeps the
 * starting points. It then hides the renderers under Targets and Triggers and picks a quality
 * level. SetQuality maps that level to a camera rendering path and turns the particle renderers on
 * or off. SetQuality follows SaveManager's settings changes until OnDestroy, and checkFPS reads
 * the rate that Update keeps.
 */
using UnityEngine;
using System.Collections;

	public class InitScene : MonoBehaviour {
		private float fps = 0.0f;
		private ParticleRenderer[] particleSystems;			

		void Awake(){
			DataMissions.Instance.softName = "EdukeIII";
			DataMissions.Instance.language = "RO";
			DataMissions.Instance.XMLPath = Application.dataPath + "/DataXML/";
		}
		
		void Start() {
		InitializationScene();

		HideGameObjects(GameObject.Find("Targets"));
		HideGameObjects(GameObject.Find("Triggers"));
		
		}
		
		/// <summary>
		/// Hides the renderers of the object's children and grandchildren only; deeper descendants
		/// keep theirs. A missing object is skipped.
		/// </summary>
		void HideGameObjects(GameObject go)
		{
		if(go == null)
		return;
		foreach(Transform child in go.transform)
		{
		if(child.renderer != null)
		child.renderer.enabled = false;

		if(child.GetChildCount() != 0)
		{
		foreach(Transform child2 in child)
		{
		if(child2.renderer != null)
		child2.renderer.enabled = false;
		}
		}
		}
		}
	
		// Metoda este apelata cand scena pornește.
		private void InitializationScene(){
		
			SaveManager.Instance.getConfig();
			
			PlayerStats.getInstance().cMission = Application.loadedLevelName;
			
			PlayerStats.getInstance().sendScore();
			SaveManager.Instance.save(10, true);
			
			DataMissions.Instance.isInTeleportOne = false;
			DataMissions.Instance.isInTeleportTwo = false;
				
			//Save start points
			DataMissions.Instance.startPoints=PlayerStats.getInstance().points;
			
			GameObject particleGroup = GameObject.Find("ParticleEffects");
			// This must be filled before either SetQuality call below, because SetQuality walks
			// this array.
			particleSystems = particleGroup.GetComponentsInChildren<ParticleRenderer>();
			
			// An Intel graphics device is set to Low without measuring. Any other device starts
			// the frame-rate check and applies the current quality at once.
			if(SystemInfo.graphicsDeviceName.ToLower().Contains("intel")){
				//intel graphic card
				SaveManager.Instance.setQuality(SaveManager.QualityL.Low);
				SetQuality();
			}else{
				StartCoroutine (checkFPS());		
				SetQuality();
			}
			
			SaveManager.Instance.SettingsChangeDelegates += SetQuality;
			
			PlayerStats.getInstance().cMission = Application.loadedLevelName;
		}		
		
		void SetQuality(){
		
			if(SaveManager.Instance.quality ==SaveManager.QualityL.Low){
				Camera.mainCamera.renderingPath = RenderingPath.VertexLit;	
				
				//Particle Effects
				foreach(ParticleRenderer pr in particleSystems){
					pr.enabled = false;
				}	

			}else if(SaveManager.Instance.quality ==SaveManager.QualityL.Medium){
				Camera.mainCamera.renderingPath = RenderingPath.Forward;
				
				foreach(ParticleRenderer pr in particleSystems){
					pr.enabled = true;
				}	
			}else{
				Camera.mainCamera.renderingPath = RenderingPath.DeferredLighting;
				
				foreach(ParticleRenderer pr in particleSystems){
					pr.enabled = true;
				}	
			}
		
		}
		
		// The scene's renderers go with it, so SetQuality no longer listens for settings changes.
		void OnDestroy(){
			SaveManager.Instance.SettingsChangeDelegates -= SetQuality;
		}
		
		void Update()
		{
		
			// This is the rate of the latest frame only; for example, a frame of 0.04 s gives 25.
			fps = (1/Time.deltaTime);
		}
		
		
		IEnumerator checkFPS(){
			yield return new WaitForSeconds(5f);
						
			// The rate is sampled once after 5 s, and at 30 or above nothing changes. Below 30, a
			// second sample 10 s later decides: under 20 drops High or Medium to Low, and between
			// 20 and 30 drops High to Medium. For example, a rate of 25 at both checks turns High
			// into Medium.
			if(fps < 30){

				yield return new WaitForSeconds(10f);
				
				if(fps < 20){
				
					if(SaveManager.Instance.quality == SaveManager.QualityL.High || SaveManager.Instance.quality == SaveManager.QualityL.Medium){
						SaveManager.Instance.setQuality(SaveManager.QualityL.Low);
						yield break;
					}
				}
				
				if(fps > 20 && fps < 30){
					if(SaveManager.Instance.quality == SaveManager.QualityL.High)
						SaveManager.Instance.setQuality(SaveManager.QualityL.Medium);
				}
				
			}
			
		}
	
	} // Sfarsit class.
