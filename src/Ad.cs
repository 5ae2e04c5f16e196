/*
 * Defines an empty MonoBehaviour component that has no fields and no behavior.
 */
using UnityEngine;

public class Ad: MonoBehaviour
{
	public Ad()
	{

	}
}
