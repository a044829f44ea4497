/*
 * Button handlers that close the level-complete, pause and fail panels, optionally load a scene,
 * and always finish by unpausing audio and setting time scale back to 1.
 */
using UnityEngine;

public class Compltt : MonoBehaviour {
    

    [SerializeField]
    public GameObject Completepanel;
    public GameObject puasepanel;
    public GameObject Fail;
    
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Hides only the complete panel; the pause and fail panels keep whatever state they had.
	/// </summary>
	public void NExt()
	{
		                        
        Completepanel.SetActive(false);
        AudioListener.pause = false;
        Time.timeScale = 1.0F;

      

	}

	public void MainMenuu()
	{
        
		// The interstitial is requested before scene 0 is loaded.
		ConsoliAds.Instance.ShowInterstitial(0);
        Fail.SetActive(false);
		Completepanel.SetActive(false);
        Application.LoadLevel(0);
        puasepanel.SetActive(false);
        AudioListener.pause = false;
        // The panels show while time is frozen, and the loading screen waits on scaled time.
        Time.timeScale = 1.0F;

        



	}

	public void Restart()
	{
		Completepanel.SetActive(false);
        Fail.SetActive(false);
        puasepanel.SetActive(false);
        // Reloads the active scene by its build index.
        Application.LoadLevel(Application.loadedLevel);
        AudioListener.pause = false;
        Time.timeScale = 1.0F;



	}
    
    /// <summary>
    /// Restart without a scene reload.
    /// </summary>
    public void Resume()
    {
        Completepanel.SetActive(false);
        Fail.SetActive(false);
        puasepanel.SetActive(false);
        AudioListener.pause = false;
        Time.timeScale = 1.0F;

    }
}
