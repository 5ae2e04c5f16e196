using UnityEngine;

// A spawn position: a unit starts at startPos and heads for targetPos.
public class SPData : MonoBehaviour
{
	public bool isFree = true;
	public Transform startPos;
	public Transform targetPos;
}
