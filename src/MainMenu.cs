/*
 * Main menu panel whose Play and Settings buttons swap it for the selection or settings panel, and
 * whose Exit button calls the ads manager.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	
	public GameObject Play;
	public GameObject Settings;
	public GameObject Exit;
	public GameObject SettingsMenu;
	public GameObject SelectionMenu;
	// Use this for initialization
	void Start () {
		// Plain assignment replaces any click handler already set on each button.
		UIEventListener.Get(Play).onClick = PlayClick;
		UIEventListener.Get(Settings).onClick = SettingsClick;
		UIEventListener.Get(Exit).onClick = ExitClick;
	}
	
	void PlayClick(GameObject g)
	{
		SelectionMenu.SetActive(true);
		// The target panel is shown before this one is hidden.
		gameObject.SetActive(false);
	}
	
	void SettingsClick(GameObject g)
	{
		SettingsMenu.SetActive(true);
		gameObject.SetActive(false);
	}
	
	void ExitClick(GameObject g)
	{
		AdsManager.ShowInterstitial(true);
	}
}
