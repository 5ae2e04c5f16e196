// Stand-in for the FingerGestures plug-in: MouseLook only declares a swipe-direction field and a drag recognizer it never reads.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
    public enum SwipeDirection
    {
    }
}

// A drag gesture recognizer component; MouseLook holds one but raises and reads nothing from it.
public class DragRecognizer : MonoBehaviour
{
}
