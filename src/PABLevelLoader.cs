/*
 * Reads a level's marker hierarchy into lists of start and end position pairs for the soldier,
 * vehicle and copter groups. Awake loads level 1. load finds the child named for the level, and
 * savePoints pairs each numbered Start marker with the End marker of the same name.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// A serializable pair of world positions, so Unity can show and save it in the inspector.
/// </summary>
[System.Serializable]
public class PABDO
{
    [SerializeField]
    public Vector3 startPos;
    [SerializeField]
    public Vector3 endPos;

    public PABDO(Vector3 pStartPos, Vector3 pEndPos)
    {
        startPos = pStartPos;
        endPos = pEndPos;
    }
    public void printData()
    {
        // Logs at error level.
        Debug.LogError("Start : " + startPos);
        Debug.LogError("End : " + endPos);
    }

}

public class PABLevelLoader : MonoBehaviour {

    /// <summary>
    /// Each load replaces these lists with new ones instead of adding to them.
    /// </summary>
    List<PABDO> SoldierPoints;
    List<PABDO> VehiclePoints;
    List<PABDO> AirPoints;

    Transform currentPlayerPosition;


	void Awake () {
        load(1);
	}

    /// <summary>
    /// Expects a child named Level_ plus the number, for example Level_2 for load(2), holding
    /// PlayerPosition, Soldier, Vehicle and Copter children.
    /// </summary>
    public void load(int levelPosition)
    {
        Transform levelTransform = transform.FindChild("Level_" + levelPosition);
        currentPlayerPosition = levelTransform.Find("PlayerPosition");
        Transform soldierTransform = levelTransform.FindChild("Soldier");
        Transform vehicleTransform = levelTransform.FindChild("Vehicle");
        Transform copterTransform = levelTransform.FindChild("Copter");

        savePoints(soldierTransform, ref SoldierPoints);
        savePoints(vehicleTransform, ref VehiclePoints);
        savePoints(copterTransform, ref AirPoints);

    }

    /// <summary>
    /// The number of children under Start sets the count, and markers must be named p1 to pN in
    /// both Start and End; for example, three Start children read p1, p2 and p3. The ref parameter
    /// lets it assign a new list to the caller's field.
    /// </summary>
    void savePoints(Transform type, ref List<PABDO> list)
    {
        Transform start = type.FindChild("Start");
        Transform end = type.FindChild("End");

        int count = start.childCount;
        list = new List<PABDO>();
        for (int i = 0; i < count; i++)
        {
            // Reads world positions, not local ones, so moving the level root moves every stored
            // point.
            Vector3 pStart = start.FindChild("p" + (i + 1)).position;
            Vector3 pEnd = end.FindChild("p" + (i + 1)).position;

            list.Add(new PABDO(pStart, pEnd));

        }
    }

	

}
