/*
 * Hands out spawn points from three arrays set in the inspector. Each getter returns the first
 * point whose isFree flag is set, or null when none is free. resetData marks the soldier and
 * vehicle points free again.
 */
using UnityEngine;

public class SpawnPositionHandler : MonoBehaviour {
	
	public SPData[] SoldierSpawnPositions;
	public SPData[] VehicleSpawnPositions;
	public SPData[] GroundGunSpawnPositions;
	public SPData tutorialData;
	
	int soldierPosCounter;
	void Start() 
	{
	}
	
	public SPData getSoldierSpawnPosition()
	{
		// Shuffling before the scan spreads soldiers over random free points instead of always
		// filling the first.
		Methods.Shuffle(SoldierSpawnPositions);
		for( int i = 0; i < SoldierSpawnPositions.Length; i++ )
		{
			if( SoldierSpawnPositions[i].isFree )
			{
				return SoldierSpawnPositions[i];
			}
		}
		return null;
	}
	
	public SPData getSoldierSpawnPosition(int posId)
	{
		// An id of -1 selects the tutorial spawn point; any other id indexes SoldierSpawnPositions
		// directly.
		if( posId == -1 ){
			return tutorialData;	
		}
		
		return SoldierSpawnPositions[posId];
	} 
	
	void soliderPosSizeCheck()
	{
		//if it reached the end of soldier positions set the counter to zero
		if( soldierPosCounter == SoldierSpawnPositions.Length)
		{
			soldierPosCounter = 0;
		}
	}
	
	public SPData getVehicleSpawnPosition()
	{
		for( int i = 0; i < VehicleSpawnPositions.Length; i++ )
		{
			if( VehicleSpawnPositions[i].isFree )
			{
				return VehicleSpawnPositions[i];
			}
		}
		return null;
	} 
	 
	public SPData getGroundGunSpawnPosition()
	{
		for( int i = 0; i < GroundGunSpawnPositions.Length; i++ )
		{
			if( GroundGunSpawnPositions[i].isFree )
			{
				return GroundGunSpawnPositions[i];
			}
		}
		return null;
	}
	
	public void resetData()
	{
		for( int i = 0; i < SoldierSpawnPositions.Length; i++ )
		{
			SoldierSpawnPositions[i].isFree = true;
		}
		
		for( int i = 0; i < VehicleSpawnPositions.Length; i++ )
		{
			VehicleSpawnPositions[i].isFree = true;
		}
	}
}
