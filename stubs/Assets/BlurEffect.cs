// Stand-in for the Standard Assets BlurEffect image effect: blurs the camera's picture while
// enabled; nothing is drawn, so it is a plain component the game turns on and off.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
}
