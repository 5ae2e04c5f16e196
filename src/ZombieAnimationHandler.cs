/*
 * Maps AnimState requests onto named clips of the legacy Animation component. It cross-fades only
 * when the target clip is not already playing, so calling it every frame does not restart the
 * clip. Idle, run, shamble, walk and standUp blend over 0.3 seconds. Attack, hit, falling and
 * crawl blend over 0.1 seconds for a quicker switch.
 */
using UnityEngine;

public class ZombieAnimationHandler : MonoBehaviour {
	
	public EnemyScript enemy;
	
	/// <summary>
	/// Most of these names match the clip strings passed to the Animation component below, so clips
	/// must be imported under those exact names.
	/// </summary>
	private enum AvailableAnimations {
		idle,
		shamble,
		walk,
		fallToFace,
		beginToCrawl,
		crawl,
		standUp,
		fallBack,
		hit1,
		hit2,
		attack1,
		attack2,
		run,
		refpose,
		zombieRun
	}
	
	public enum AnimState {
		Walk,
		Running,
		Attack,
		Hit,
		Die,
		Idle,
		Shamble,
		FallToFace,
		Crawl,
		Stand
	}
	
	/// <summary>
	/// Clip that recoverHit returns to; it starts as "idle".
	/// </summary>
	private string prevState = "idle";
	
	public void playAnimation (AnimState anim) {
		
		switch (anim) 
		{
		
		case AnimState.Idle:
			
			if(!animation.IsPlaying("idle"))
				animation.CrossFade("idle", 0.3f);
			break;
		case AnimState.Running:
			
			if(!animation.IsPlaying("run"))
				animation.CrossFade("run", 0.3f);
			break;
		case AnimState.Shamble:
			if(!animation.IsPlaying("shamble"))
				animation.CrossFade("shamble", 0.3f);
			break;
		case AnimState.Walk:
			if(!animation.IsPlaying("walk"))
				animation.CrossFade("walk", 0.3f);
			break;
		case AnimState.Attack:
			
			string animationName = "attack"+(Random.Range(0,100) > 50 ? 1 : 2);
			animationName = "attack2";
			if(!animation.IsPlaying(animationName))
				animation.CrossFade(animationName, 0.1f);
			break;
		case AnimState.Hit:
			
			// A hit plays hit1 unless hit1 is already playing, in which case it switches to hit2.
			// If both are playing, nothing new starts.
			if(!animation.IsPlaying("hit1"))
			{
				animation.CrossFade("hit1", 0.1f);
			}
			else if (!animation.IsPlaying("hit2"))
			{
				animation.CrossFade("hit2", 0.1f);
			}
			break;
		case AnimState.Die:
			
			// Death uses the fallBack clip and, once it is playing, later Die requests leave it
			// running rather than restarting it.
			if(!animation.IsPlaying("fallBack"))
			{
				
				animation.CrossFade("fallBack", 0.1f);
			}
			break;
		case AnimState.FallToFace:
			if(!animation.IsPlaying("fallToFace"))
				animation.CrossFade("fallToFace", 0.1f);
			break;
		case AnimState.Crawl:
			if(!animation.IsPlaying("crawl"))
				animation.CrossFade("crawl", 0.1f);
			break;
		case AnimState.Stand:
			if(!animation.IsPlaying("standUp"))
				animation.CrossFade("standUp", 0.3f);
			break;
		}
	}
	
	
	private void recoverHit()
	{
		
		animation.Play(prevState);
		// animation.clip is the component's default clip, which Play with a name does not change,
		// so this logs the default rather than prevState.
		Debug.Log("After Hit Animation is" + animation.clip.name);
	}
}
