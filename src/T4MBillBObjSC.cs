/*
 * Holds a Renderer and a Transform reference, hidden from the Inspector, for other code to fill.
 */
using UnityEngine;

public class T4MBillBObjSC : MonoBehaviour {
 
    [HideInInspector]
    public Renderer Render;
    [HideInInspector]
    public Transform Transf;
 
}
