/*
 * Places a pooled mine on a grid cell, then on removal optionally hides it and plays particles,
 * waits, raises OnMineRecycled with its row and column, and hands itself back through Recycle.
 */
using UnityEngine;
using System;
using System.Collections;

public class MineItemScript : MonoBehaviour
{
		public ParticleEmitter particles;

		private int row;

		private int col;

		private float damage;

		private float recycleWait = 0;
		public static event Action<int,int> OnMineRecycled;

		public void onSpawn (int pRow, int pCol, float pDamage, Vector3 pos)
		{
				transform.position = pos;
				row = pRow;
				col = pCol;
				damage = pDamage;
       	     	gameObject.name="Mine";
				renderer.enabled = true;
				collider.enabled = true;
		}

		public void onRecycle ()
		{
				renderer.enabled = false;
				collider.enabled = false;
				particles.emit = true;
				recycleWait = 1.5f;
				StartCoroutine ("disableItem");
		}

		public void onSimpleRecycle ()
		{
				// Unlike onRecycle, this leaves renderer, collider and particles untouched and
				// fires the event almost at once; the wait used is whatever recycleWait holds when
				// StartCoroutine runs up to the first yield.
				recycleWait = 0f;

				StartCoroutine ("disableItem");
		}

		IEnumerator disableItem ()
		{
				yield return new WaitForSeconds (recycleWait);
				if (OnMineRecycled != null) {
						OnMineRecycled (row, col);
				}
				particles.emit = false;
				this.Recycle ();
		}

		public float Damage {
				get {
						return damage;
				}
				set {
						damage = value;
				}
		}
}
