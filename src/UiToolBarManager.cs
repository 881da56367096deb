/*
 * Places the toolbars once in Awake, using UIAnchor offsets for the bottom bars. The footer banner
 * is pinned to the bottom center of the screen. The bottom toolbar and cursor bar anchors are
 * raised by the banner's on-screen height plus their own stored offsets, and the top toolbar is
 * pinned to the top center.
 */
using UnityEngine;

public class UiToolBarManager : MonoBehaviour {
    GameObject FooterBannerBase;
    GameObject BottomToolbar;
    GameObject BottomCursorbar;    
    GameObject TopToolBar; 
    UIAnchor BottomToolBarAnchor;
    UIAnchor BottomCursorBarAnchor;
         void Awake(){
                // toolpos and cursorpos default to 0 and act as pixel offsets here, added after
                // the banner height is measured in screen space.
                int ToolbarPosition=PlayerPrefs.GetInt("toolpos",0);
                int CursorPosition=PlayerPrefs.GetInt("cursorpos",0);

                BottomToolbar=GameObject.Find("BottomToolbar");
                BottomCursorbar=GameObject.Find("BottomCursorbar");                
                TopToolBar=GameObject.Find("TopToolbar");
                FooterBannerBase=GameObject.Find("FooterBannerBase");  
                BottomToolBarAnchor=GameObject.Find("BottomToolbarAnchor").GetComponent<UIAnchor>();
                BottomCursorBarAnchor=GameObject.Find("BottomCursorbarAnchor").GetComponent<UIAnchor>();
                Vector3 Footposition=Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.5f,0,0));  
                FooterBannerBase.transform.position=new Vector3(Footposition.x,Footposition.y,FooterBannerBase.transform.position.z);      
                Vector3 FootHeight=Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.5f,FooterBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y*PlayerPrefs.GetFloat("WebDpiRatio"),0));   
                // The offset is the banner's rendered height in screen pixels plus toolpos.
                BottomToolBarAnchor.pixelOffset.y=Camera.main.WorldToScreenPoint(FooterBannerBase.renderer.bounds.max).y-Camera.main.WorldToScreenPoint(FooterBannerBase.renderer.bounds.min).y+ToolbarPosition;  
                // Example: a banner spanning screen y 0 to 90 with cursorpos 10 gives the cursor
                // bar an offset of 100.
                BottomCursorBarAnchor.pixelOffset.y=Camera.main.WorldToScreenPoint(FooterBannerBase.renderer.bounds.max).y-Camera.main.WorldToScreenPoint(FooterBannerBase.renderer.bounds.min).y+CursorPosition;  
                Vector3 position=Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.5f,Screen.height,0));   
                // The top toolbar keeps its z and only moves in x and y.
                TopToolBar.transform.position=new Vector3(position.x,position.y,TopToolBar.transform.position.z);        
                Debug.Log(FooterBannerBase.transform.localPosition);

        }
    // Use this for initialization
    void Start () {
 
    }
    
    // Update is called once per frame
	void Update () {
	}
    
 
}
