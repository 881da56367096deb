/*
 * Lays out the toolbars once in Awake. The footer banner is pinned to the bottom center of the
 * screen, and the bottom toolbar is lifted above it by the banner height. The top toolbar is
 * pinned to the top center, and each object keeps its own z.
 */
using UnityEngine;

public class ToolBarManager : MonoBehaviour {
    GameObject FooterBannerBase;
    GameObject BottomToolbar;
    GameObject TopToolBar; 
         void Awake(){
                int ToolbarPosition=PlayerPrefs.GetInt("toolpos",0);

                BottomToolbar=GameObject.Find("BottomToolbar");
                TopToolBar=GameObject.Find("TopToolbar");
                FooterBannerBase=GameObject.Find("FooterBannerBase");  
                Vector3 Footposition=Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.5f,0,0));  
                FooterBannerBase.transform.position=new Vector3(Footposition.x,Footposition.y,FooterBannerBase.transform.position.z);      
                // The sprite height times WebDpiRatio is read as a screen y; with WebDpiRatio
                // unset the ratio reads as 0, so the toolbar sits on the bottom edge.
                Vector3 FootHeight=Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.5f,FooterBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y*PlayerPrefs.GetFloat("WebDpiRatio"),0));   
                // toolpos is added in world units after the screen-to-world conversion, not in
                // pixels.
                BottomToolbar.transform.position=new Vector3(BottomToolbar.transform.position.x,FootHeight.y+ToolbarPosition,BottomToolbar.transform.position.z);     
                Vector3 position=Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.5f,Screen.height,0));   
                TopToolBar.transform.position=new Vector3(position.x,position.y,TopToolBar.transform.position.z);        
                Debug.Log(FooterBannerBase.transform.localPosition);

        }
    // Use this for initialization
    void Start () {
    
    }
}
