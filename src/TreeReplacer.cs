/*
 * Runs in the editor too. Setting execute makes the next Update replace each active object tagged
 * "tree" or "trunk" with a static cylinder at the same position, grouped under a new parent, and
 * hide the original. execute is then cleared, so the replacement runs once per tick.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TreeReplacer : MonoBehaviour {
	public bool execute = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(execute)
		{
			findAndReplaceWithPrimitiveShape("tree");
			findAndReplaceWithPrimitiveShape("trunk");
			execute = false;
		}
	}

	void findAndReplaceWithPrimitiveShape(string pTag)
	{
		GameObject[] foundTrees = GameObject.FindGameObjectsWithTag(pTag);

		// A parent object is created even when no object has the tag.
		GameObject parent = new GameObject();
		parent.name = pTag + " parent";

		for(int i = 0; i < foundTrees.Length; i++)
		{
			GameObject newTree = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
			newTree.transform.position = foundTrees[i].transform.position;
			newTree.transform.localScale = new Vector3(0.75f,1,0.75f);
			newTree.transform.parent = parent.transform;
			newTree.isStatic =true;
			// Hidden objects are no longer found by FindGameObjectsWithTag, so a later run does
			// not duplicate them.
			foundTrees[i].SetActive(false);
		}
	}
}
