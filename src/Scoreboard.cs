/*
 * Keeps the score panel up to date. During a level it shows the running level score out of the
 * score available. On the start screen it shows the best score for the current level and the total
 * highscore, counting that total up with confetti when it improved. The board starts invisible and
 * fades in once the first scene finishes loading. Only after that fade does it listen for state
 * changes and rebuild itself through Invalidate. Other code feeds it through
 * SetAvailableLevelScore, DeductedScore and Reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Scoreboard : MonoBehaviour {
    public TextMeshProUGUI scoreTextfield;
    public TextMeshProUGUI totalHighscoreTextfield;
    public TextMeshProUGUI scoreImprovent;
    public GameObject totalHighscore;
    public MenuButtons menuButtons;
    public GameObject panel1;
    private Vector3 panel1StartPos;
	public int highscoreLevel;
	public int highscoreTotal;
	private float levelScoreAvailable;
	private float deductedScore;

	private float _levelScoreAccumilated;
	public int multiplier;

	/// <summary>
	/// A new value replaces any earlier deduction rather than adding to it, and a zero is ignored.
	/// With 100 available, 30 gives 70 and 130 gives 0, because the result is clamped at zero.
	/// </summary>
	public float DeductedScore{
		set{
			if (value == 0)
				return;
			deductedScore = value;
			_levelScoreAccumilated = levelScoreAvailable - deductedScore;
			if (_levelScoreAccumilated < 0) _levelScoreAccumilated = 0f;
			UpdateLevelScoreTextField ();
		}
	}

	/// <summary>
	/// The cast truncates, so 69.9 reads as 69.
	/// </summary>
	public int levelScoreAccumilated{
		get{
			return (int)_levelScoreAccumilated;
		}
	}

	void Start(){
		menuButtons = FindObjectOfType (typeof(MenuButtons)) as MenuButtons;
        panel1StartPos = panel1.GetComponent<RectTransform>().anchoredPosition;
        Game.Controller.OnGameEvent += OnGameEventHandler;
		GetComponent<CanvasGroup> ().alpha = 0f;
    }

    void OnGameEventHandler(GameEvent gameEvent){
		if (gameEvent == GameEvent.LOADING_FIRST_SCENE_COMPLETE) {
			LeanTween.value (gameObject, 0f, 1f, 0.6f).setOnUpdate ((float alpha) => {
				gameObject.GetComponent<CanvasGroup> ().alpha = alpha;
			}).setEase (LeanTweenType.easeInQuad).setIgnoreTimeScale (true).setOnComplete (Init);
		} 
    }

	/// <summary>
	/// State changes are handled only after the fade-in completes, so changes that happen earlier
	/// never reach Invalidate.
	/// </summary>
	private void Init(){
		Game.Controller.OnStateChange += HandleOnStateChange;
	}

	public void SetAvailableLevelScore(int value){
		levelScoreAvailable = value;
		_levelScoreAccumilated = value;
		UpdateLevelScoreTextField ();
	}

	/// <summary>
	/// Reset does not touch _levelScoreAccumilated or the text. SetAvailableLevelScore sets both.
	/// </summary>
	public void Reset(){
		levelScoreAvailable = 0f;
		deductedScore = 0f;
		GameModel.Instance.scoreImprovement = 0;
    }

	private void HandleOnStateChange(){
		Invalidate ();
	}

	public void Invalidate(){
		switch (Game.Controller.GameState) {
			case GameState.START:
                totalHighscore.SetActive(true);
                LeanTween.move(panel1.GetComponent<RectTransform>(), panel1StartPos, 0.3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutQuad);
                // A scoreImprovement above zero means the total highscore rose, so the panel
                // celebrates and shows the share button unless PRBuild is set.
                if (GameModel.Instance.scoreImprovement > 0)
                {
                    scoreImprovent.text = "+" + GameModel.Instance.scoreImprovement.ToString();
                    VFXParticles.Instance.Spawn(VFXParticles.Instance.confetti, new Vector3(0f, 4f, 0f), Color.white);
                    StartCoroutine(TotalHighscoreVisualCountUp());
                    if (GameModel.Instance.PRBuild == false) menuButtons.ShowShareOnFaceBook();
                }
                else
                {
                    scoreImprovent.text = string.Empty;
                    totalHighscoreTextfield.text = SimpleFramework.GameDataController.Instance.gameData.player.highscore.ToString();
                    UpdateLevelScoreTextField();
                    menuButtons.HideShareOnFaceBook();
                }
                break;
			case GameState.LEVEL:
                totalHighscore.SetActive(false);
                UpdateLevelScoreTextField ();
				LeanTween.cancel (panel1);
                // For play the panel keeps its x and slides to y 110. START moves it back to the
                // position recorded in Start.
                LeanTween.move(panel1.GetComponent<RectTransform>(), new Vector2(panel1StartPos.x, 110f), 0.4f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeInOutQuad);
                break;
		}
	}

    IEnumerator TotalHighscoreVisualCountUp()
    {
        // The saved highscore already includes the improvement, so the count starts below it. A
        // highscore of 40 with an improvement of 5 counts from 35 to 40 over 1 s, after a 0.2 s
        // pause.
        float countFrom = SimpleFramework.GameDataController.Instance.gameData.player.highscore - GameModel.Instance.scoreImprovement;
        int countTo = SimpleFramework.GameDataController.Instance.gameData.player.highscore;
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.2f));
        float prevValue = countFrom;
        float currentValue = countFrom;
        LeanTween.value(totalHighscoreTextfield.gameObject, countFrom, countTo, 1f).setOnUpdate((float value) => {
            currentValue = Mathf.RoundToInt(value);
            totalHighscoreTextfield.text = currentValue.ToString();
            // A click plays only when the rounded number on screen changes, so the 35 to 40 count
            // gives at most five clicks.
            if (currentValue != prevValue) {
                SimpleFramework.SoundEngine.Instance.Play(Sounds.Instance.UIButtonGeneralClick);
                prevValue = currentValue;
            }
        }).setEase(LeanTweenType.easeOutQuad).setIgnoreTimeScale(true);
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1f));
        yield return null;
    }

    private void UpdateLevelScoreTextField(){
        int currentLevel = SimpleFramework.GameDataController.Instance.gameData.player.level;
        switch (Game.Controller.GameState)
        {
            case GameState.START:
                // highscoreLevel must have an entry for the current level index.
                scoreTextfield.text = SimpleFramework.GameDataController.Instance.gameData.player.highscoreLevel[currentLevel].ToString() + "/" + levelScoreAvailable;
                break;
            case GameState.LEVEL:
                scoreTextfield.text = _levelScoreAccumilated.ToString() + "/" + levelScoreAvailable;
                if (_levelScoreAccumilated == levelScoreAvailable) Debug.Log("dummy");
                break;
        }

	}

	void OnDestroy(){
		Game.Controller.OnGameEvent -= OnGameEventHandler;
		Game.Controller.OnStateChange -= HandleOnStateChange;
	}
}
