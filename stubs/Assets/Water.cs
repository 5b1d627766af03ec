// Stand-in for the Standard Assets Water script: reflective, refractive water; nothing is drawn, so
// it is a plain component the game adds and removes.
using UnityEngine;

public class Water : MonoBehaviour
{
}
