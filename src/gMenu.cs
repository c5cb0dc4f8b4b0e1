/*
 * Main menu handlers: load the level-select scene, index 1, or quit.
 */
using UnityEngine;

public class gMenu : MonoBehaviour {

	public void LoadLevels(){
		Application.LoadLevel(1);
	}
	public void AppQuit(){
		Application.Quit();
	}

}
