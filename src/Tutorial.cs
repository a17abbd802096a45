/*
 * Shows a slowly spinning rotation hint only while the first level (index 0) is being played, and
 * hides it otherwise. Start subscribes to state changes and applies the current state at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial : MonoBehaviour {

    public GameObject rotationGraphics;
	// Use this for initialization
	void Start () {
        Game.Controller.OnStateChange += HandleOnStateChange;
        HandleOnStateChange();
    }

    private void HandleOnStateChange(){
        if (SimpleFramework.GameDataController.Instance.gameData.player.level == 0 && Game.Controller.GameState == GameState.LEVEL){
            gameObject.SetActive (true);
            StartCoroutine (TutorialRotateCoroutine ());
        } else {
            gameObject.SetActive (false);
        }
    }

    /// <summary>
    /// The graphic fades in from zero alpha over 0.2 s. The object then turns by -30 degrees about
    /// z each second until deactivation stops the coroutine.
    /// </summary>
    IEnumerator TutorialRotateCoroutine(){
        Color color = rotationGraphics.GetComponent<SpriteRenderer>().color;
        color.a = 0f;
        rotationGraphics.GetComponent<SpriteRenderer>().color = color;
        LeanTween.alpha(rotationGraphics, 1f, 0.2f);
        while(true){
            gameObject.transform.Rotate(new Vector3(0f, 0f, -30f * Time.deltaTime));
            yield return null;
        }
    }

    void OnDestroy(){
        Game.Controller.OnStateChange -= HandleOnStateChange;
    }
}
