/*
 * Starts a coroutine picked by name from data, at Start or when triggered; Play passes the key to
 * StartCoroutine, which runs the method of that name on this component.
 */
using UnityEngine;

[System.Serializable]
public class SceneScriptData
{
	public string key;
	public string autoPlayKey;
	public string playOnTriggerKey;
	public bool isPlaying = false;
	public string currentPlayingKey;
}

public class SceneScript : MonoBehaviour, ITriggerable {

	public string test;

	public SceneScriptData data;


	public virtual void Play(string key)
	{
		StartCoroutine(key);
	}

	protected virtual void Start () 
	{
		if(!string.IsNullOrEmpty(data.autoPlayKey))
		    Play(data.autoPlayKey);
	}
	
	public void TriggerStart()
	{
		if(!string.IsNullOrEmpty(data.playOnTriggerKey))
			Play(data.playOnTriggerKey);
	}

	void Update () {
	
	}



}
