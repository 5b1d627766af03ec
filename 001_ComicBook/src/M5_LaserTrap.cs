/*
 * Moves a laser beam up and down on a sine wave and pushes back players who touch it. The object's
 * name picks its height and speed: "Laser" gets tunnel values, any other name gets wall values. A
 * hit moves the player 2 units clear, takes 2 points and freezes the motion for one wave period.
 * Setting deactivate starts a flicker sequence that ends by destroying the laser.
 */
using System.Collections;
using UnityEngine;

public class M5_LaserTrap : MonoBehaviour
{
    /// <summary>
    /// When set true from outside, the next LateUpdate starts Deactivate, which clears it again so
    /// the sequence starts once.
    /// </summary>
    public bool deactivate;

    private float height;
    private float laserWidth;
    private float speed;
    private Vector3 originalPosition;
    private bool isHiting;

    private void Start()
    {
        if (name == "Laser")
        {
            TunnelLaser();
        }
        else
        {
            WallLaser();
        }

        originalPosition = transform.position;
        // Beam end point is laserWidth (8) units along local forward.
        GetComponent<LineRenderer>().SetPosition(1, Vector3.forward * laserWidth);

        tag = "sEffect";

        EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_Scanner);
        audio.loop = true;
    }

    private void TunnelLaser()
    {
        height = 3f;
        speed = 4f;
        laserWidth = 8f;
    }

    private void WallLaser()
    {
        height = .2f;
        speed = 2f;
        laserWidth = 8f;
    }

    private void LateUpdate()
    {
        if (!isHiting)
        {
            // (1+sin)/2 stays in 0..1, so the offset runs from 0 to height. The tunnel laser
            // sweeps 0 to 3 units with a period of 2π/4 ≈ 1.57 s.
            var harfHeight = (1 + Mathf.Sin(Time.time*speed))*height/2;
            transform.position = originalPosition + new Vector3(0, harfHeight, 0);
        }

        if (deactivate)
        {
            StartCoroutine(Deactivate());
        }
    }

    private void OnTriggerEnter(Collider trigger)
    {
        if (trigger.tag == "Boy" || trigger.tag == "Girl")
        {
            isHiting = true;
            var playerPosition = trigger.transform.position;

            ParticlesEffects.Instance.Effect(ParticlesEffects.Instance.laserHit, trigger.transform.position + new Vector3(0, 1.0f, 0));
            EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_ForceFieldPushBack);

            // A laser named "Laser_" always pushes toward local +x. Others push to whichever side
            // the player came from, and an equal z moves nobody.
            if (name == "Laser_" || playerPosition.z < transform.position.z)
            {
                trigger.transform.position = new Vector3(playerPosition.x, playerPosition.y, transform.TransformPoint(2, 0, 0).z);
            }
            else if (playerPosition.z > transform.position.z)
            {
                trigger.transform.position = new Vector3(playerPosition.x, playerPosition.y, transform.TransformPoint(-2, 0, 0).z);
            }

            StartCoroutine(HitEffect());
        }
    }

    private IEnumerator HitEffect()
    {
        PlayerStats.getInstance().points -= 2;
        // Holds the beam still for exactly one sine period, 2π/speed.
        yield return new WaitForSeconds((Mathf.PI*2)/speed);
        EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_Scanner);
        isHiting = false;
    }

    private IEnumerator Deactivate()
    {
        deactivate = false;
        GetComponent<LineRenderer>().enabled = true;
        EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_ScanerLaserGlitch);
        yield return new WaitForSeconds(.3f);
        GetComponent<LineRenderer>().enabled = false;
        yield return new WaitForSeconds(.3f);
        GetComponent<LineRenderer>().enabled = true;
        EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_ScanerLaserGlitch);
        yield return new WaitForSeconds(.2f);
        GetComponent<LineRenderer>().enabled = false;
        yield return new WaitForSeconds(.1f);
        GetComponent<LineRenderer>().enabled = true;
        EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_ScanerLaserGlitch);
        yield return new WaitForSeconds(.1f);
        Destroy(gameObject);
    }
}
