/*
 * Each time it is enabled, it shrinks its object from full size by one minus an animation curve
 * over duration seconds, then calls Recycle on it.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour {

	public AnimationCurve animationCurve;
    public float duration;
   
    void OnEnable()
    {
		StartCoroutine (Shrink ());
    }

    IEnumerator Shrink()
    {
        transform.localScale = Vector3.one;
        float elapsed = 0f;
        // With duration zero or less the loop never runs and Recycle happens at once.
        while (elapsed < duration)
        {
            float scale = 1 - animationCurve.Evaluate(elapsed / duration);
            transform.localScale = new Vector3(scale, scale, scale);
            elapsed += Time.deltaTime;
            yield return 0;
        }
        this.Recycle();
    }
}
