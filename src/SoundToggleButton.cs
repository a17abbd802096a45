/*
 * Shows exactly one of two icons: on when the saved master sound setting is true, and off
 * otherwise.
 */
using UnityEngine;

public class SoundToggleButton : MonoBehaviour {

	public GameObject on;
	public GameObject off;

	// Use this for initialization
	void Start () {
		Invalidate ();
	}

	public void Invalidate(){
        on.SetActive(SimpleFramework.GameDataController.Instance.gameData.settings.soundMaster == true ? true : false);
		off.SetActive (on.activeSelf == false ? true : false);
	}
}
