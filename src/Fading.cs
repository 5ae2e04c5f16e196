using UnityEngine;

// Fades this object's material alpha out (1 to 0), then hides the object.
public class Fading : MonoBehaviour
{
	public float fadeTime = 1f;

	private bool isFading;
	private float elapsed;

	// Works while the object is still inactive: the fade runs once it is shown.
	public void Fade(bool fadeOut)
	{
		elapsed = 0f;
		isFading = true;
	}

	void Update()
	{
		if (!isFading)
			return;

		elapsed += Time.deltaTime;
		float t = Mathf.Clamp01(elapsed / fadeTime);
		Color color = renderer.material.color;
		color.a = 1f - t;
		renderer.material.color = color;

		if (t >= 1f)
		{
			isFading = false;
			gameObject.SetActive(false);
		}
	}
}
