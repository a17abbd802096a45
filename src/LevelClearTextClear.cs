/*
 * Plays the level-clear banner on three UI entries that each carry a CanvasGroup: an overlay
 * square, the level-clear text and, only when the score improved, the new-highscore text. Show and
 * Hide switch every entry at once, while Show(true) starts AnimateShow, which hides everything
 * first and then chains scale and fade tweens. The text colour comes from the MainCameraRig's
 * bgColorStartMenu, so that rig must be in the scene and must have run Start. Tweens ignore time
 * scale and waits use real seconds, so the sequence also plays at a time scale of zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class LevelClearTextClear : MonoBehaviour {

    public GameObject[] animatingText; // Level Clear, New highscore, Clear (animatingText[2] is a white square that overlays the text before they fadeout so the background color is revealed through the text)

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Without animation every entry is enabled at full alpha at once, and each entry must have a
	/// CanvasGroup.
	/// </summary>
	public void Show(bool animate = false){
		if (animate) {
			StartCoroutine (AnimateShow ());
		}else{
			foreach(GameObject text in animatingText){
				text.SetActive (true);
				text.GetComponent<CanvasGroup>().alpha = 1f;
			}
		}
	}
		
	/// <summary>
	/// Hide(true) deactivates this whole object, which also stops a running AnimateShow and leaves
	/// the entries' own states as they were. Hide(false) turns each entry off and zeroes its alpha.
	/// </summary>
	public void Hide(bool animate = false){
		if (animate) {
			this.gameObject.SetActive (false);
		}else{
			foreach(GameObject text in animatingText){
				text.SetActive (false);
				text.GetComponent<CanvasGroup>().alpha = 0f;
			}
		}
	}

	/// <summary>
	/// The whole sequence lasts 1.5 + 0.4 + 0.2 = 2.1 s when there is no improvement, and 0.8 + 0.4
	/// + 1.5 + 0.4 + 0.2 = 3.3 s when scoreImprovement is above zero.
	/// </summary>
	IEnumerator AnimateShow(){
		Hide ();
		animatingText [2].SetActive (true);
		animatingText [2].GetComponent<CanvasGroup> ().alpha = 1f;
		// The overlay starts at zero height and opens vertically over 0.4 s.
		animatingText [2].transform.localScale = new Vector3 (1f, 0f, 1f);
		LeanTween.scale (animatingText [2], Vector3.one, 0.4f).setIgnoreTimeScale (true).setEase(LeanTweenType.easeOutExpo);
		MainCameraRig cam = FindObjectOfType (typeof(MainCameraRig)) as MainCameraRig;
		animatingText [0].SetActive (true);
		animatingText [0].GetComponent<CanvasGroup> ().alpha = 1f;
		animatingText [0].GetComponent<TextMeshProUGUI> ().color = cam.bgColorStartMenu;
		animatingText [0].transform.localScale = Vector3.one * 0.5f;
		LeanTween.scale (animatingText [0], Vector3.one, 1f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutQuart);
		if (GameModel.Instance.scoreImprovement > 0) {
			yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.8f));
		} else {
			yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (1.5f));
		}
		LeanTween.value (animatingText [0], 1f, 0f, 0.4f).setOnUpdate ((float alpha) => {
			animatingText [0].GetComponent<CanvasGroup> ().alpha = alpha;
		}).setEase(LeanTweenType.easeInQuad).setIgnoreTimeScale(true);
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.4f));
		if (GameModel.Instance.scoreImprovement > 0) {
			SimpleFramework.SoundEngine.Instance.Play (Sounds.Instance.levelNewHighScore);
			animatingText [1].SetActive (true);
			animatingText [1].GetComponent<CanvasGroup> ().alpha = 1f;
			animatingText [1].GetComponent<TextMeshProUGUI> ().color = cam.bgColorStartMenu;
			animatingText [1].transform.localScale = Vector3.one * 1.5f;
			LeanTween.scale (animatingText [1], Vector3.one, 1f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutBack);
			yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (1.5f));
			LeanTween.value (animatingText [1], 1f, 0f, 0.4f).setOnUpdate ((float alpha) => {
				animatingText [1].GetComponent<CanvasGroup> ().alpha = alpha;
			}).setEase(LeanTweenType.easeInQuad).setIgnoreTimeScale(true);
			yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.4f));
		}
		LeanTween.scale (animatingText [2], new Vector3 (1f, 0f, 1f), 0.2f).setIgnoreTimeScale (true).setEase(LeanTweenType.easeOutExpo);
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.2f));
		animatingText [2].SetActive (false);
		yield return null;
	}
}
