using UnityEngine;

/// <summary>
/// Only holds a colour for the effect to use.
/// </summary>
public class PSFXItemCollect : MonoBehaviour
{

	private Color32 _color;
	public Color32 color
	{
		get { return _color; }
		set { _color = value; }
	}
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
