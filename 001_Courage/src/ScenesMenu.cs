/*
 * Draws an IMGUI column of buttons, one per entry in sceneNames, and loads the named scene when
 * its button is clicked. When useScroll is set, a vertical scrollbar shifts the whole column up by
 * verticalScroll.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScenesMenu : MonoBehaviour {

	static float verticalScroll = 0;
	private bool useScroll = false;
	private float buttonSpacing = 30.1f;
	private int buttonOffset = 5;

	private static string[] sceneNames = {"Tracey", "Aerotick", "Crawling", "CircusBoss", "Grandma", "MotherFish", "HospitalVictim"};

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	void OnGUI () {
		
		//draw the Scenes List
		if(useScroll){
			float scrollhigh = sceneNames.Length * 29;
			verticalScroll = GUI.VerticalScrollbar(new Rect(930,10,300,570), verticalScroll, 1.0f, 0.0f, scrollhigh);
		}
		
			for(int i = 0; i < sceneNames.Length; i ++){
				// Names containing a brace are drawn green and do nothing when clicked. Empty
				// names get no button but still keep their slot.
				if(sceneNames[i].Contains("{")){
					GUI.color = Color.green;
				}else{
					GUI.color = Color.white;
				}
				
				if(sceneNames[i] != string.Empty)
				if (GUI.Button(new Rect(750+buttonOffset,-verticalScroll+buttonOffset + (buttonSpacing+buttonOffset) * i,150,buttonSpacing), sceneNames[i])){
					if(!sceneNames[i].Contains("{")){
						SceneManager.LoadScene(sceneNames[i]);
					}
					
					
				}
			}
		
	}
	
}
