/*
 * Spins a trigger 20°/s around Y, tagged "IgnoreCollider". Half a second after "Girl" enters, it
 * clears PlayerMethods.Instance.IsInvisible.
 */
using System.Collections;
using UnityEngine;

public class M5_MachineLaser : MonoBehaviour
{
    private float rotationSpeed = 20.0f;

    private void Start()
    {
        tag = "IgnoreCollider";
        collider.isTrigger = true;
        gameObject.AddComponent<Rigidbody>().isKinematic = true;
    }

    private void LateUpdate()
    {
        transform.Rotate(new Vector3(0, rotationSpeed, 0)*Time.deltaTime);
    }

    private void OnTriggerEnter(Collider trigger)
    {
        if (trigger.tag == "Girl")
        {
            StartCoroutine(SetInv());
        }
    }

    private IEnumerator SetInv()
    {
        yield return new WaitForSeconds(0.5f);
        PlayerMethods.Instance.IsInvisible = false;
    }
}
