/*
 * Drives a weapon's shot and reload clips on the legacy Animation component, flashes the muzzle
 * object briefly on each shot, and plays sounds through Methods.playSound. The shot sound comes
 * from the object's own audio source, and the reload sound follows 0.3 seconds after the reload
 * clip starts.
 */
using UnityEngine;
using System.Collections;

public class TBullGunScript : MonoBehaviour {
    public float fireRate;
    public float reloadTime;
    [Range(1,250)]
    public int clipSize;
    [Range(1,50)]
    public float damage;
	
	const float MUZZLE_FLASH_TIME = 0.05f;
	public GameObject Muzzle;
	public AudioSource reloadSound;
	
    public void Activate() {
        gameObject.SetActive(true);
    }
	
    public void Disable() {
        gameObject.SetActive(false);
    }
	
    public void fire() {
		animateMuzzle();
		Methods.playSound(audio);
		playAnimation (AnimSates.shot);
    }
	
	public void reload()
	{
		
		playAnimation (AnimSates.reload);
		Invoke("PlayReload",0.3f);
	}
	
	void PlayReload()
	{
		Methods.playSound (reloadSound);
	}
	
	void playAnimation (AnimSates state)
	{
		// Rewinding before Play restarts the clip even if it is already playing; clip names must
		// equal the enum member names.
		animation.Rewind (state.ToString());
		animation.Play(state.ToString());	
	}
	
	#region Muzzle Flash
	
	// Briefly shows the muzzle flash of this Weapon
		void animateMuzzle(){
			if( Muzzle == null ) return;
			StartCoroutine("MuzzleRoutine");
	}
	
	IEnumerator MuzzleRoutine() {
		Muzzle.SetActive(true);
		// Keeps the muzzle visible for MUZZLE_FLASH_TIME, 0.05 seconds, before hiding it again.
		yield return new WaitForSeconds(MUZZLE_FLASH_TIME);
		Muzzle.SetActive(false);
	}
	#endregion
	
	public enum AnimSates{
		None,shot,reload

	}
}
