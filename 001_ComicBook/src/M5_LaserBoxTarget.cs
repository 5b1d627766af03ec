/*
 * Makes a target box that the player can shoot. Start detaches it and makes it a kinematic convex
 * body tagged "ShootObject". The first WasHit starts a countdown; 2 s later it adds 2 points,
 * explodes and removes the box. Each hit while below height 4 lifts it, and LateUpdate drops it
 * with physics once the left mouse is released while it is parented.
 */
using System.Collections;
using UnityEngine;

public class M5_LaserBoxTarget : MonoBehaviour
{
    /// <summary>
    /// Set by DestroyBox, so repeated hits start only one countdown.
    /// </summary>
    private bool oneCall;

    private void Start()
    {
        tag = "ShootObject";
        transform.parent = null;
        GetComponent<MeshCollider>().convex = true;
        gameObject.AddComponent<Rigidbody>().isKinematic = true;
    }

    public void WasHit()
    {
        if (!oneCall)
        {
            StartCoroutine(DestroyBox());
        }

        // Each call raises it by deltaTime, about 1 unit per second if hit every frame, until y
        // reaches 4.
        if (transform.position.y < 4)
        {
            rigidbody.isKinematic = true;
            transform.Translate(0, Time.deltaTime * 1f, 0);
        }
    }

    private void LateUpdate()
    {
        if (!Input.GetKey(KeyCode.Mouse0) && transform.parent != null) // When the left mouse button is released, the object must detach from the character
        {
            rigidbody.isKinematic = false;
            rigidbody.mass = 2f;
            transform.parent = null;
            rigidbody.WakeUp();
        }
    }

    private IEnumerator DestroyBox()
    {
        oneCall = true;
        yield return new WaitForSeconds(2f);
        PlayerStats.getInstance().points += 2;
        EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_ExplosionStone);
        renderer.enabled = false;
        ParticlesEffects.Instance.Effect(ParticlesEffects.Instance.teleportBox, transform.position);
        yield return new WaitForSeconds(audio.clip.length);
        Destroy(gameObject);
    }
}
