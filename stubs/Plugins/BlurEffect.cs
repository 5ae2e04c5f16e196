// Stand-in for Unity's Standard Assets BlurEffect image effect: a camera component that MouseLook switches off.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
}
