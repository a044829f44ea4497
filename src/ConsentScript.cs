using UnityEngine;

public class ConsentScript : MonoBehaviour {
	public string privacyPolicyLink;
	public GameObject dialog;
	// Use this for initialization
	void Start () {
		dialog.SetActive (showConsent ());
		// Until the dialog has been answered, the game stays frozen behind it and advertising does
		// not start. Once seen, advertising starts with the consent that was stored, if any.
		if (!showConsent ()) {
			ConsoliAds.Instance.initialize(getuserconsent ());
			Debug.Log("Initailizing Consoli...");
			AudioListener.pause = false;
			Time.timeScale = 1.0F;
		} else {
			AudioListener.pause = true;
			Time.timeScale = 0.0F;
		}
	}
	
	private void IntailizeDialog(int id){



	}


	public void openPrivacyPolicy(){
		// This marks the dialog as seen, so it is not shown on later launches.
		PlayerPrefs.SetInt ("showConsent", 1);
		Application.OpenURL ("http://www.studio.example/?page_id=388");
		
	}
	public void ShowConsentDialog(){
		dialog.SetActive (true);
	}
	
	public void Yes(){
		
		Time.timeScale = 1.0F;
		AudioListener.pause = false;
		dialog.SetActive (false);
		PlayerPrefs.SetInt ("showConsent", 1);
		
		PlayerPrefs.SetInt ("setConsent", 1);
		Debug.Log("Consent: Yes pressed Consent Given "+PlayerPrefs.GetInt ("setConsent",0));
		
		ConsoliAds.Instance.initialize (true);
	}
	public static bool showConsent(){
		if (PlayerPrefs.GetInt ("showConsent",0) == 0) {
			return true;
		}
		return false;
		
	}
	
	public static bool getuserconsent(){
		// This is true only after Yes has stored 1.
		if (PlayerPrefs.GetInt ("setConsent",0) == 0) {
			return false;
		} return true;
	}
	
}
