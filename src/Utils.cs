/*
 * Static helpers that map layout values from a fixed reference resolution onto the current screen,
 * plus back-key and connectivity checks. getX/getY and percX/percY scale 800x480 coordinates
 * proportionally; the other scalers multiply x by the screen aspect ratio over a reference ratio.
 */
using UnityEngine;

public class Utils {

    public static float getX(float valX) {
        // The percent step cancels out, so this equals valX / 800 * Screen.width; 400 on a
        // 1920-wide screen gives 960.
        float x = (valX / 800f) * 100;
        return x / 100f * Screen.width;
    }
    
    public static float getY(float valY) {
        float y = (valY / 480f) * 100;
        return y / 100f * Screen.height;
    }
    
    public bool isBackKeyPressed() {
        return Input.GetKeyDown(KeyCode.Escape);
    }
    
    public static float percX(float valX) {
        float x = (valX / 800) * 100;
		return x / 100 * Screen.width;
    }
    
	public static float percY(float valY) {
        float y = (valY / 480) * 100;
		return y / 100 * Screen.height;
    }

    public static Vector3 getVector3(Vector3 vect) {
        vect.x = (vect.x * 480f) / 800f * Screen.width / Screen.height;
        return vect;
    }

    public static void makeMultiresObject(Transform obj) {
        float x = obj.localScale.x;
        // The factor is 1 on a 3:2 screen and about 1.19 on 16:9, so scale and position widen
        // together.
        float xnew = x * 640f/960f * Screen.width/Screen.height;
        obj.localScale = new Vector3(xnew, obj.localScale.y, obj.localScale.z);
        float xnewPos = obj.localPosition.x *640f/960f * Screen.width/ Screen.height;
        obj.localPosition = new Vector3(xnewPos, obj.localPosition.y, obj.localPosition.z);
    }

    public static float getMultiObjectX(Transform obj) {
        float x = obj.localScale.x;
        float xnew = x * 640f/960f * Screen.width/Screen.height;
        return xnew;
    }

    public static float getMultiObjectY(Transform obj) {
        float y = obj.localScale.y;
        float ynew = y * 960f/640f * Screen.width/Screen.height;
        return ynew;
    }

    public static float getMultiObjPosX(float x) {
        float xnew = x *640f/960f * Screen.width/ Screen.height;
        return xnew;
    }


    public static bool isInternetConnected()
    {
        // True for either mobile data or local network reachability; this reports a route, not a
        // confirmed connection.
        return (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) ||
               (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork);
    }

}
