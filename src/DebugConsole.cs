/*
 * Keeps an in-game text log that the static Append and Clear methods change through the
 * last-awoken instance, and draws it in a scrolling box only while on is set.
 */
using UnityEngine;

public class DebugConsole : MonoBehaviour {
    private static DebugConsole instance;
    public bool on = false;
    string text = "teste";
    Vector2 scrollPosition = Vector2.zero;
    
    void Awake(){
        instance = this;
        
    }
    
    void OnGUI() {
        if(on){
            GUI.skin.box.alignment = TextAnchor.UpperLeft;
            // A 550x200 window scrolls over a fixed 2000x2000 content area that holds the whole
            // log box.
            scrollPosition = GUI.BeginScrollView(new Rect(10, 10, 550,200),scrollPosition, new Rect(0,0,2000,2000));
            GUI.Box(new Rect(10, 10,2000 , 2000), text);
            GUI.EndScrollView();
            
        } 
    }
    
    public static void Append(string str){
        instance.text = instance.text + "\n" + str;
    }
    
    public static void Clear(){
        instance.text = "";
    }
}
