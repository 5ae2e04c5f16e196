/*
 * Places rings of pooled mines around the player, one ring per row, with the ring count and damage
 * bonus taken from the stored booster level. A grid of flags records which ring slots hold a live
 * mine. deployMines fills only the free slots, and a static recycle event clears a slot's flag
 * when its mine returns to the pool. Start must run before deployMines, because mineInit builds
 * the list and grid it uses.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerMineScript : MonoBehaviour {
		#region private & public variables
		const int TOTAL_MINES = 15;
		const float MINE_DEFAULT_RADIUS = 10f;
		const float MINE_POS_STEP = 3f;
        const float BASE_MINE_DAMAGE = 12f;
        const float MINE_DAMAGE_STEP = 06f;

		private float MINE_RADIUS = MINE_DEFAULT_RADIUS;
		
		public MineItemScript minePrefab;
		public GameObject player;

		private int minePowerLevel;
		private int rows;
		private bool[,] minesStatus;
		
		private float angleStep;
		
		private float mpX, mpZ;

        private List<MineItemScript> plantedMinesList;
		#endregion
		
		#region Unity callback functions
		// Use this for initialization
		void OnEnable()
		{
		    MineItemScript.OnMineRecycled += onMineDestroyed;
		}

		void OnDisable()
		{
		    MineItemScript.OnMineRecycled -= onMineDestroyed;
		}

		void Start () 
		{
			mineInit ();

			// The pool is sized from rows, so this call has to follow mineInit; with 3 rows that
			// is 45 mines.
			ObjectPool.CreatePool (minePrefab, rows * TOTAL_MINES);
		}
		#endregion
		#region SEQUENCE EDIT
		public void deployMines()
		{
			float angle = 00;
			Vector3 playerPos = player.transform.position;

			float radInst = 0;
			MINE_RADIUS = MINE_DEFAULT_RADIUS;
		
            float mDamage = BASE_MINE_DAMAGE;
			for(int i= 0;i < rows ;i++)
			{
				for(int j=0 ;j < TOTAL_MINES;j++)
				{
					if(!minesStatus[i,j])
					{
						minesStatus[i,j] = true;
					    radInst = (angle*Mathf.PI/180.0f);
					    mpX = (playerPos.x) + (MINE_RADIUS) * Mathf.Cos(radInst);
					    mpZ = (playerPos.z) + (MINE_RADIUS) * Mathf.Sin(radInst);

					    var spawnPos = new Vector3(mpX, playerPos.y, mpZ);

                        MineItemScript mine = ObjectPool.Spawn(minePrefab);
						mine.onSpawn(i,j, mDamage+ minePowerLevel, spawnPos);
						plantedMinesList.Add (mine);
					}
					// The angle advances even for occupied slots, so each slot keeps its fixed
					// place on its ring.
					angle = angle + angleStep;

				}
                // Outer rings hit harder: row 0 deals 12 plus the level, row 1 deals 18, and row 2
                // deals 24.
                mDamage += MINE_DAMAGE_STEP;
				// A full row adds 15 × 24 = 360 degrees, so this half step turns each ring 12
				// degrees against the one inside it. Row 1 starts at 372, which is 12 degrees.
				angle = angle + (angleStep/2);
				MINE_RADIUS = MINE_RADIUS +MINE_POS_STEP ;
			}
		}
		#endregion

		#region SEQUENCE EXECUTION
		public void resetPower()
		{
			for (int i = 0; i < plantedMinesList.Count; i++)
			{
			    if (plantedMinesList[i].gameObject != null && plantedMinesList[i].gameObject.activeSelf)
			    {
			        Debug.Log("simple recycle");
			        plantedMinesList[i].onSimpleRecycle();
			    }
			}
			// Rebuilding here clears every slot flag and re-reads the level, so the ring count can
			// change.
			mineInit ();
		}
		
		
		#endregion
		#region Private Helping Functions
		
		private void mineInit()
		{
		    plantedMinesList = new List<MineItemScript>();
            
            minePowerLevel = PreferenceManager.getCashBoosterLevel();
			if(minePowerLevel >= Constants.LV_AIRSTRIKE_3)
			{
				rows = 5;
			}
			else if (minePowerLevel >= Constants.LV_AIRSTRIKE_2)
			{
				rows = 3;
			}
			else
			{
				rows =1;
			}
			minesStatus = new bool[rows,TOTAL_MINES];
			
			angleStep = 360 / TOTAL_MINES;
		}

	    private void onMineDestroyed(int row, int col)
	    {
            minesStatus[row ,col ] = false;
	    }
		#endregion
	}
