/*
 * Shows this scene for 1.5 seconds, then loads MainMenuScene.
 */
using UnityEngine;

public class LoadingScript : MonoBehaviour
{

    // Use this for initialization
    void Start ()
	{
        Invoke("MainMenu", 1.5f);	
	}
    void MainMenu()
    {
        Application.LoadLevel("MainMenuScene");
    }
}
