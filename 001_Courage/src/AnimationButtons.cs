using UnityEngine;

public class AnimationButtons : MonoBehaviour {
	
	public Animation characterAnimation;
	public string[] hiddenAnimsList;
	public string[] animsWithParticles;
	public string idleAnimName = "Idle0";
	public bool revertToIdleAfterAnim;
	public bool useHiddenAnimsList;
	public int horizontalButtonOffset;
	private int maxButtonsColumn = 24;
	
	// Use this for initialization
	void Start() {
	}
	
	// Update is called once per frame
	void Update() {
		// Once any clip finishes, the idle clip replays, so idleAnimName must name a state on
		// characterAnimation.
		if(!characterAnimation.isPlaying && revertToIdleAfterAnim){
			characterAnimation.Play(idleAnimName);
		}
	}
	
	void OnGUI () {
		
		//draw the Animations List
		int i = 0;
		int j = 0;
		int k = 0;
		foreach (AnimationState state in characterAnimation) {
			if(!IsHidden(state.name)){
				i++;
				// One 190x20 button per visible state, stacked 20 pixels apart; each new column of 25
				// sits one more offset to the right.
				if(GUI.Button(new Rect(horizontalButtonOffset + k, j*20, 190, 20), state.name)){
					characterAnimation.Stop();
					characterAnimation.clip = state.clip;
					characterAnimation.Play();
					StartParticles(state.name);
				}
				j++;
				
				if(j > maxButtonsColumn){
					k += horizontalButtonOffset;
					j = 0;
				}
				
			}
			
		}
	}
	
	/// <summary>
	/// Exact, case-sensitive match against every entry; hiddenAnimsList must not be null.
	/// </summary>
	bool IsHidden(string animName){
		bool isHidden = false;
		for(int i = 0; i < hiddenAnimsList.Length; i++){
			if(animName == hiddenAnimsList[i]){
				isHidden = true;
			}
		}

		return isHidden;
	}
	
	void StartParticles(string animName){
		if(animsWithParticles != null)
		for(int i = 0; i < animsWithParticles.Length; i++){
			if(animsWithParticles[i] == animName){
				// The prefab path is the Animation's object name, a slash, then the animation
				// name, under a Resources folder.
				GameObject loadedPrefab = Resources.Load(characterAnimation.name + "/" + animName) as GameObject;
				Instantiate(loadedPrefab);
			}
		}
	}
}
