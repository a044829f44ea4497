/*
 * Shows a confirmation window while the static show flag is true, letting the user load the main
 * menu scene or dismiss it. Sizes are written for a 960x540 layout and scaled to the real screen
 * by getX and getY.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance and keeps its value across scene loads.
    /// </summary>
    public static bool show = false;

    private Rect windowRect;
    private float guiRatio;
    private float sWidth;
    private Vector3 GUIsF;
    private float x;
    private float y;

    void OnGUI()
    {
        if (show == true)
        {
            windowRect = GUI.Window(0, windowRect, DialogWindow, "Back to Main Menu?"); 

	        } 
    }

    void DialogWindow(int windowID)
    {
        if (GUI.Button(new Rect(getX(5), getY(40), windowRect.width - getX(10), getY(30)), "Main Menu"))
        {
            
            Application.LoadLevel("MainMenu3D");
            show = false;
        }
        if (GUI.Button(new Rect(getX(5), getY(80), windowRect.width - getX(10), getY(30)), "Not Now"))
        {
            show = false;
        }
    }

    public void Open()
    {
        show = true;
    }

    void Awake()
    {
        // Computed once. On a 1920x1080 screen, getX(200) gives 400, so the window sits at
        // x=(1920-400)/2=760.
        windowRect = new Rect((Screen.width - getX(200)) / 2, (Screen.height - getY(150))/2, getX(200), getY(150));

    }


    public float getX(float value)
    {

        // Scales value from a 960-wide base. For example, getX(5) on a 1920-wide screen gives 10.
        x = value/960*100;
        return (x / 100) * Screen.width;
    }
    public float getY(float value)
    {
        y = value/540*100;
        return (y / 100) * Screen.height;
    }
}
