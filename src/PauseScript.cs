using UnityEngine;

public class PauseScript : MonoBehaviour
{
		// Use this for initialization
		void Start ()
		{
		
		}
		
		// Update is called once per frame
		void Update ()
		{
		
		}


		public void OnHome ()
	{
		
	}

		public void OnStore ()
		{


		}
		public void OnContinue ()
		{
		}

}
