/*
 * Fires a projectile at the active character and resolves its hit. On Start it becomes a kinematic
 * trigger and flies in a straight line toward the character at 20 units per second. It plays a
 * shot sound and sets a 5-second self-destruct. On touching anything tagged "IgnoreCollider" it
 * simply explodes. On touching anything else it explodes and measures its distance to the
 * character: under 2 units kills the player, otherwise it only shakes the camera. All character
 * lookups go through the shared DataMissions.Instance.activCharacter.
 */
using UnityEngine;
using System.Collections;

public class M5_BossBullet : MonoBehaviour
{

    // Use this for initialization
    private void Start()
    {
        collider.isTrigger = true;
        // The kinematic Rigidbody lets the trigger report contacts while iTween, not physics,
        // moves the object.
        gameObject.AddComponent<Rigidbody>().isKinematic = true;

        float dist = Vector3.Distance(transform.position, DataMissions.Instance.activCharacter.transform.position);
        // Duration is distance over 20, so a character 40 units away is reached in 2 s. The target
        // is one unit behind the character in its local space, fixed at launch.
        iTween.MoveTo(gameObject, iTween.Hash("position", DataMissions.Instance.activCharacter.transform.TransformPoint(0, 0, -1), "time", (dist / 20), "easetype", iTween.EaseType.linear));

        EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_BossShoot);
        // Caps the lifetime at 5 s whether or not anything is hit.
        StartCoroutine(DestroyGameObject());
    }

    private void OnTriggerEnter(Collider trigger)
    {
        if (trigger.tag == "IgnoreCollider")
        {
            // M5_MachineLaser tags itself "IgnoreCollider", so hitting it skips the distance check
            // and cannot hurt the player.
            StartCoroutine(DestoyImediatBomb());
        }
        else
        {
            StartCoroutine(DestroyBomb());
            renderer.enabled = false;
            ParticlesEffects.Instance.Effect(ParticlesEffects.Instance.teleportBox, transform.position);
        }
    }

    private IEnumerator DestroyBomb()
    {
        GameObject character = DataMissions.Instance.activCharacter;
        float time;
        // Under 2 units counts as a direct hit. This branch has no yield, so it finishes inside
        // the StartCoroutine call and leaves removal to the 5-second timer.
        if (Vector3.Distance(character.transform.position, transform.position) < 2)
        {
            time = 0.5f;
            EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_BossBombExplosion);
            iTween.PunchPosition(Camera.mainCamera.gameObject, iTween.Hash("amount", new Vector3(0, 0.1f, 0), "time", time, "easetype", iTween.EaseType.easeInBounce));
            MakePlayerDie();
        }
        else
        {
            time = 0.2f;
            // TP_Camera stays off for the 0.2 s camera punch and is re-enabled once it has played.
            TP_Camera.Instance.enabled = false;
            EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_BossBombExplosion);
            iTween.PunchPosition(Camera.mainCamera.gameObject, iTween.Hash("amount", new Vector3(0, 0.1f, 0), "time", time, "easetype", iTween.EaseType.easeInBounce));
            yield return new WaitForSeconds(time);
            TP_Camera.Instance.enabled = true;
            CharacterManager.Instance.IsCharacterEnable = true;
            if (renderer.enabled)
            {
                ParticlesEffects.Instance.Effect(ParticlesEffects.Instance.teleportBox, transform.position);
            }
            // Waits out the clip on this object's AudioSource before destroying, so the sound is
            // not cut off.
            yield return new WaitForSeconds(audio.clip.length);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Turns the character into a falling body. It removes the movement components and
    /// CharacterController and adds a 0.3×3×0.3 box centred 1.5 up. It then lets the existing
    /// rigidbody fall under physics. The character must already have a Rigidbody.
    /// </summary>
    private void MakePlayerDie()
    {
        Destroy(DataMissions.Instance.activCharacter.GetComponent<TP_Motor>());
        Destroy(DataMissions.Instance.activCharacter.GetComponent<TP_Controller>());
        Destroy(DataMissions.Instance.activCharacter.GetComponent<TP_Trigger>());
        Destroy(DataMissions.Instance.activCharacter.GetComponent<CharacterController>());
        DataMissions.Instance.activCharacter.AddComponent<BoxCollider>();
        DataMissions.Instance.activCharacter.GetComponent<BoxCollider>().size = new Vector3(0.3f, 3f, 0.3f);
        DataMissions.Instance.activCharacter.GetComponent<BoxCollider>().center = new Vector3(0f, 1.5f, 0f);
        DataMissions.Instance.activCharacter.rigidbody.isKinematic = false;
        DataMissions.Instance.activCharacter.rigidbody.WakeUp();
        DataMissions.Instance.isFaillingM5 = true;
        TP_Animator.Instance.Die();
    }

    private IEnumerator DestoyImediatBomb()
    {
        EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_BossBombExplosion);
        ParticlesEffects.Instance.Effect(ParticlesEffects.Instance.teleportBox, transform.position);
        yield return new WaitForSeconds(audio.clip.length);
        Destroy(gameObject);
    }

    private IEnumerator DestroyGameObject()
    {
        yield return new WaitForSeconds(5);
        Destroy(gameObject);
    }
}
