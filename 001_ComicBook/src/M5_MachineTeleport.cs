/*
 * Teleports characters into a machine. Each "Boy" or "Girl" that enters shrinks, gets a particle
 * effect, loses control and is destroyed after 1.2 s, then control switches to the next character.
 * After the second character, the mission is marked done and the renderer hides 2 s later.
 */
using System.Collections;
using UnityEngine;

public class M5_MachineTeleport : MonoBehaviour
{
    private int count;

    private void OnTriggerEnter(Collider trigger)
    {
        // The glitch sound plays for every entering collider, not only characters.
        EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_ScanerLaserGlitch);
        if (trigger.tag == "Boy" || trigger.tag == "Girl")
        {
            StartCoroutine(TeleportCharInTimeMachine(trigger));
        }
    }

    private IEnumerator TeleportCharInTimeMachine(Collider trigger)
    {
        TP_Camera.Instance.enabled = false;
        iTween.ScaleTo(trigger.gameObject, iTween.Hash("scale", new Vector3(0.01f, 0.01f, 0.01f), "time", 2f));
        yield return new WaitForSeconds(0.2f);
        ParticlesEffects.Instance.Effect(ParticlesEffects.Instance.teleportBox, trigger.transform.position);
        CharacterManager.Instance.IsCharacterEnable = false;
        yield return new WaitForSeconds(1);
        try
        {
            Destroy(trigger.gameObject);
        }
        catch
        {
        }

        count++;
        // Exactly the second teleported character completes the mission.
        if (count == 2)
        {
            DataMissions.Instance.isDoneM5 = true;
            StartCoroutine(CloseLight());
            StopCoroutine("TeleportCharInTimeMachine");
        }
        // Runs after every teleport, including the last.
        CharacterManager.Instance.SwitchCharacter(true);
        TP_Camera.Instance.enabled = true;
    }

    private IEnumerator CloseLight()
    {
        yield return new WaitForSeconds(2.0f);
        renderer.enabled = false;
    }
}
