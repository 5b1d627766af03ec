/*
 * Plays a character's footstep and jump-voice sounds each frame, chosen from its animation state
 * and the layer of the mesh it stands on. Two child AudioSources found in Start carry the sound:
 * one for footsteps, one for voice. LateUpdate runs the footstep pass and then the voice pass.
 * Both read shared state from static singletons: TP_Animator.Instance for the movement state,
 * DataMissions.Instance.hitMeshGO for the ground object, EffectsSoundsStorage.Instance for the
 * clips, and TP_Camera.Instance and InGameMenu for gating. Unity runs Start before the first
 * LateUpdate, so the sources and menu reference are filled in before either pass uses them.
 */
using UnityEngine;

/// <summary>
/// Expects to sit on the character's root object, with direct children named SoundEffects and
/// SoundVoices that each hold an AudioSource.
/// </summary>
public class TP_SoundEffects : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if a scene holds more than one of these, the last one to run Awake is the one
    /// stored here.
    /// </summary>
    public static TP_SoundEffects Instance;
    /// <summary>
    /// Footstep source: ManageFootSteps swaps its clip by gait and surface, and stops it on Idle,
    /// on Default ground, or while the camera is disabled.
    /// </summary>
    AudioSource sEffect;
    /// <summary>
    /// Voice source; ManageVoice only assigns, starts and stops the two jump clips on it.
    /// </summary>
    AudioSource sVoice;

    /// <summary>
    /// Looked up by object name in Start; a MenuState of 1 makes ManageVoice return early.
    /// </summary>
    InGameMenu menuRef;

    /// <summary>
    /// Awake runs before any Start, so other scripts can read Instance from their own Start.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The child names must match exactly; both sources are looked up once here and reused
        // every frame.
        sEffect = transform.FindChild ("SoundEffects").audio;
        sVoice = transform.FindChild ("SoundVoices").audio;
        // Found by name once; ManageVoice reads its MenuState every frame.
        menuRef = GameObject.Find ("InGameMenuRoot").GetComponent<InGameMenu>();
        // ManageVoice returns early while this static flag is false, so it is switched on here.
        InGameMenu.menuEnabled = true;

    }

    /// <summary>
    /// LateUpdate runs after every Update, so values that other scripts change in their Update this
    /// frame are already in place.
    /// </summary>
    private void LateUpdate()
    {
        ManageFootSteps ();
        ManageVoice ();
    }

    /// <summary>
    /// Picks the footstep clip from gait and surface, then applies two overrides that can stop it.
    /// Example: RunForward on a Sand-layer mesh sets eff_SandRun and plays it. Next frame on the
    /// same sand, neither the clip nor playback is touched. On Stone the clip becomes eff_StoneRun,
    /// and Play is called whenever the source is not playing.
    /// </summary>
    void ManageFootSteps()
    {
        // Only the object carrying a TP_Animator handles footsteps, though the state itself is
        // read from the static TP_Animator.Instance.
        if(GetComponent<TP_Animator>() == null) { return; }

        // While the shared animator is disabled the method exits without stopping the source, so a
        // clip already playing carries on.
        if(!TP_Animator.Instance.enabled) { return; }

        // With no ground object there is no surface to match, so nothing changes, including a clip
        // that is already playing.
        if(DataMissions.Instance.hitMeshGO == null) { return; }

        // States not listed below, such as Jumping, leave the footstep source as it was.
        switch(TP_Animator.Instance.State)
        {
            // Each gait checks the ground layer against five named layers. A GameObject has a
            // single layer, so at most one block runs; a layer matching none of them leaves the
            // source untouched.
            case TP_Animator.CharacterState.WalkForward:
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Grass")) {
                    // The clip is assigned only when it differs, and Play only runs when nothing
                    // is playing. Calling Play on a source that is already playing restarts the
                    // clip from its beginning.
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_GrassWalk) {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_GrassWalk;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Stone"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_StoneWalk)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_StoneWalk;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Metal"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_MetalWalk)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_MetalWalk;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Sand"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_SandWalk)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_SandWalk;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Wood"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_WoodWalk)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_WoodWalk;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                break;
            // Walking backward reuses the forward walk clips.
            case TP_Animator.CharacterState.WalkBackward:
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Grass"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_GrassWalk)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_GrassWalk;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Stone"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_StoneWalk)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_StoneWalk;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Metal"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_MetalWalk)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_MetalWalk;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Sand"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_SandWalk)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_SandWalk;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Wood"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_WoodWalk)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_WoodWalk;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                break;
            // Running uses the separate run clip for each surface.
            case TP_Animator.CharacterState.RunForward:
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Grass"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_GrassRun)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_GrassRun;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Stone"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_StoneRun)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_StoneRun;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Metal"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_MetalRun)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_MetalRun;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Sand"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_SandRun)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_SandRun;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Wood"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_WoodRun)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_WoodRun;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                break;
            // Both strafe directions share the strafe-walk clips; the StrafeRight case below
            // repeats this block.
            case TP_Animator.CharacterState.StrafeLeft:
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Grass"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_GrassStrafeWalk)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_GrassStrafeWalk;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Stone"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_StoneStrafeWalk)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_StoneStrafeWalk;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Metal"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_MetalStrafeWalk)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_MetalStrafeWalk;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Sand"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_SandStrafeWalk)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_SandStrafeWalk;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Wood"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_WoodStrafeWalk)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_WoodStrafeWalk;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                break;
            case TP_Animator.CharacterState.StrafeRight:
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Grass"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_GrassStrafeWalk)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_GrassStrafeWalk;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Stone"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_StoneStrafeWalk)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_StoneStrafeWalk;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Metal"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_MetalStrafeWalk)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_MetalStrafeWalk;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Sand"))
                {
                    if(sEffect.clip != EffectsSoundsStorage.Instance.eff_SandStrafeWalk)
                    {
                        sEffect.clip = EffectsSoundsStorage.Instance.eff_SandStrafeWalk;
                    }
                    if(!sEffect.isPlaying) { sEffect.Play(); }
                }

                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Wood"))
                {

                        if(sEffect.clip != EffectsSoundsStorage.Instance.eff_WoodStrafeWalk)
                        {
                                sEffect.clip = EffectsSoundsStorage.Instance.eff_WoodStrafeWalk;
                        }
                        if(!sEffect.isPlaying) { sEffect.Play(); }
                }
                break;

            // Idle stops footsteps at once, whatever the surface.
            case TP_Animator.CharacterState.Idle:
                    sEffect.Stop();
                break;
        }

        // Runs after the switch. Stepping onto a Default-layer mesh stops a clip started on
        // another surface, which none of the layer checks above would do.
        if(DataMissions.Instance.hitMeshGO != null) {
                if(DataMissions.Instance.hitMeshGO.layer == LayerMask.NameToLayer ("Default")) {
                        sEffect.Stop ();
                }
        }


        // Runs last, so it overrides any Play from the switch in the same frame. While this object
        // has a TP_Camera and the shared TP_Camera.Instance is disabled, footsteps stay silent.
        if (GetComponent<TP_Camera> () != null) {
            if(!TP_Camera.Instance.enabled) {
                sEffect.Stop ();
            }

        }
    }

  
    /// <summary>
    /// Plays the jump voice that matches the character's tag while the state is Jumping, and stops
    /// it once the state changes. Example: a Girl-tagged character enters Jumping, so eff_GirlJump
    /// is set and started. It is not restarted while Jumping continues, but if Jumping outlasts the
    /// clip, it plays again.
    /// </summary>
    void ManageVoice()
    {
        // Both gates return before the switch. While the menu is in state 1 or the flag is off, a
        // jump clip is neither started nor stopped.
        if(menuRef.MenuState == 1) { return; }
        if(InGameMenu.menuEnabled == false) { return; }

        switch(TP_Animator.Instance.State)
        {
            case TP_Animator.CharacterState.Jumping:
                // The tag picks the voice set. A tag other than Boy or Girl keeps whatever clip
                // the source already has, and that clip is what Play starts below.
                if(tag == "Boy"){
                    if(sVoice.clip != EffectsSoundsStorage.Instance.eff_BoyJump){
                        sVoice.clip = EffectsSoundsStorage.Instance.eff_BoyJump;
                    }
                }

                if(tag == "Girl"){
                    if(sVoice.clip != EffectsSoundsStorage.Instance.eff_GirlJump){
                        sVoice.clip = EffectsSoundsStorage.Instance.eff_GirlJump;
                    }
                }

                // Placed outside the tag blocks, so it runs for any tag; a source already busy
                // with another line is not interrupted.
                if(!sVoice.isPlaying) { sVoice.Play(); }
                break;
            default:
                // Leaving Jumping stops a jump voice at once, even partway through the clip; the
                // other lines this source plays (the death scream, mission lines) play on.
                if(sVoice.isPlaying && (sVoice.clip == EffectsSoundsStorage.Instance.eff_BoyJump || sVoice.clip == EffectsSoundsStorage.Instance.eff_GirlJump)) { sVoice.Stop(); }
                break;
        }
    }

}
