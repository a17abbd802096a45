/*
 * Shows a dialog on its own Canvas with a title and a pool of button objects, and reports which
 * button was released on. Show reuses or instantiates pooled buttons, labels one per
 * DialogWindowButton and records which pooled object each was bound to. OnPointerUp matches the
 * event's selected object against those bindings, raises OnDialogWindowChoice for a match, then
 * hides the dialog. Show and Hide also set the game controller's GameEvent, and the canvas stays
 * disabled between them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace SimpleFramework.UI
{ 
	public delegate void OnDialogWindowChoiceHandler(DialogWindowChoice choice);

	public class DialogWindow : BaseClass, IPointerDownHandler, IPointerUpHandler
	{
		public GUIButton background;
		public GameObject prefabButton;
		public GameObject buttonsHolder;
		public TMPro.TextMeshProUGUI titleTextfield;


		public List<GameObject> prefabButtons = new List<GameObject>();

		Canvas canvas;
		DialogWindowButton[] buttons;

		// CACHE
		static DialogWindow instance;

		// STATICS
		public static bool isActive
		{
			// True once the Instance getter has cached an instance; it does not tell whether the
			// dialog is currently shown.
			get	{ return instance != null; }
		}
		public static DialogWindow Instance
		{
			get
			{ 
				// Uses an instance from the scene, or else a new object with its Canvas, kept across
				// scene loads.
				if (instance == null) 
				{
					// search for possible instance
					instance = FindObjectOfType(typeof(DialogWindow)) as DialogWindow;
					// if no instance found; create one
					if (instance == null) 
					{
						GameObject go = new GameObject("DialogWindow", typeof(Canvas));
						DontDestroyOnLoad(go);
						instance = go.AddComponent<DialogWindow>();
					}
				} 
				return instance; 
			}
		}

		// EVENTS
		public event OnDialogWindowChoiceHandler OnDialogWindowChoice;

		// METHODS
		protected virtual void Awake()
		{
			canvas = GetComponent<Canvas>();
			canvas.enabled = false;

			// LISTENING
			Game.Controller.OnStateChange += HandleOnStateChange;
		}
		public virtual void HandleOnStateChange()
		{
		}
		public virtual void Show(string title="", string message="", DialogWindowButton[] buttons=null)
		{
			Game.Controller.GameEvent = GameEvent.DIALOG_SHOW;

			Reset();

			titleTextfield.text = title;

			// The pool only grows: extra pooled buttons left over from a longer earlier dialog
			// stay hidden, because Reset deactivated them all and only the first buttons.Length
			// are reactivated below.
			if (buttons != null && buttons.Length>0)
			{
				// if needed create more buttons
				while(prefabButtons.Count < buttons.Length)
				{
					GameObject newPrefabButton = Instantiate(prefabButton);
					newPrefabButton.transform.SetParent(buttonsHolder.transform);
					newPrefabButton.transform.localScale = Vector3.one;
					prefabButtons.Add(newPrefabButton);
				}

				// reset all buttons and assign new values
				int ctr = 0;
				foreach(DialogWindowButton dwb in buttons)
				{
					GameObject btn = prefabButtons[ctr];
					btn.SetActive(true);


					if(btn.GetComponentInChildren<TMPro.TextMeshProUGUI>() != null)
						btn.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = dwb.label;
					// OnPointerUp compares the selected object against this binding to identify
					// the choice.
					dwb.gameObjectReference = btn;

					ctr++;
				}
			}

			// store local values
			this.buttons = buttons ?? new DialogWindowButton[]{};

			// enable dialogue visually
			canvas.enabled = true;
		}
		public virtual void Hide()
		{
			Game.Controller.GameEvent = GameEvent.DIALOG_HIDE;
			canvas.enabled = false;
		}
		private void Reset()
		{
			// clear local values
			buttons = new DialogWindowButton[]{};

			foreach(GameObject btn in prefabButtons)
			{
				if(btn.GetComponentInChildren<TMPro.TextMeshProUGUI>() != null)
					btn.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = string.Empty;
				btn.SetActive(false);
			}
		}
		// LISTENERS
		public void OnPointerDown(PointerEventData eventData)
		{
		}
		public void OnPointerUp(PointerEventData eventData)
		{
			// Releases are ignored while hidden or with no selected object; otherwise the dialog
			// hides even when no button matched, and a matched button raises its choice before
			// Hide.
			if(canvas.enabled == false) 
				return;

			if(eventData.selectedObject == null) 
				return;

			foreach(DialogWindowButton button in buttons)
			{
				if(button.gameObjectReference == eventData.selectedObject)
				{
					if(OnDialogWindowChoice != null) 
						OnDialogWindowChoice(button.choice);

					Debug.Log("got the choice " + button.choice);
				}
			}

			Hide();
		}
	}


	/// <summary>
	/// Describes one dialog option; Show fills gameObjectReference with the pooled button it was
	/// assigned.
	/// </summary>
	public class DialogWindowButton
	{
		public string label;
		public DialogWindowChoice choice;
		public string optionalID;
		public GameObject gameObjectReference;

		public DialogWindowButton(string label, DialogWindowChoice choice, string optionalID="")
		{
			this.label = label;
			this.choice = choice;
			this.optionalID = optionalID;

			Debug.Log(label);
		}
	}
}
