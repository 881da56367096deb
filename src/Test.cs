/*
 * Writes a screenshot into the data folder when ScreenShot is called.
 */
using UnityEngine;

public class Test : MonoBehaviour {
    // Use this for initialization
    void Start () {      
    }
    void ScreenShot(){
            Application.CaptureScreenshot(Application.dataPath+ "/screenshotz.png");       

    }
}
