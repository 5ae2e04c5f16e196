using UnityEngine;

public class UpsightAdmanager : MonoBehaviour {
	
	// The information required to communicate with Upsight Web
	public string androidAppToken;
	public string androidAppSecret;
	
	public string iosAppToken;
	public string iosAppSecret;

	void Start () {
		DontDestroyOnLoad(gameObject);
		Upsight.init(androidAppToken, androidAppSecret, null);
		Upsight.requestAppOpen();

	}


    public void SendContentRequest(string placement)
    {
		Upsight.sendContentRequest(placement, true, true);
    }

	
	void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus == false){
		Upsight.requestAppOpen();}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
