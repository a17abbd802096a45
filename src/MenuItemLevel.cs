/*
 * Shows the current level number over the total level count, with a short pulse each time it is
 * refreshed.
 */
using UnityEngine;
using TMPro;

public class MenuItemLevel : MonoBehaviour {

    public TextMeshProUGUI levelCurrentTextfield;
    public TextMeshProUGUI levelTotalTextfield;

    private XMLData xmlData;

    // Use this for initialization
    void Awake () {
        levelCurrentTextfield.text = string.Empty;
        xmlData = FindObjectOfType(typeof(XMLData)) as XMLData;
	}

    public void Invalidate(){
        // The saved level is shown plus one, so level 0 reads "1". Cancelling first lets a
        // repeated refresh restart the 1.2 to 1 pulse.
        levelCurrentTextfield.text = (SimpleFramework.GameDataController.Instance.gameData.player.level + 1).ToString() ;
        levelTotalTextfield.text = xmlData.data.Levels[0].Level.Count.ToString();
        LeanTween.cancel(levelCurrentTextfield.gameObject);
        LeanTween.value(levelCurrentTextfield.gameObject, 1.2f, 1f, 0.2f).setOnUpdate((float scale) => {
            levelCurrentTextfield.transform.localScale = Vector3.one * scale;
        });
    }
	
}
