/*
 * Runs a branching dialogue with Unity's immediate-mode GUI. Awake loads the dialogue file into a
 * manager. DrawDialogOn then picks a dialogue by id and sets drawDialog. While drawDialog is true,
 * OnGUI hides the main control layer and draws the current line. It then offers a sorted button
 * per choice, a single " >" button, or, when no choices are left, closes the dialogue and restores
 * time and controls. Closing clears the shared PlayerStats interaction fields. ActionOn and
 * ActionOff separately show and hide the message text.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

class Dialogs : MonoBehaviour
{
	public DialogueFile dialogueFile;
	DialogueManager manager;
	Dialogue currentDialogue;
	Dialogue.Choice currentChoice;
	GameObject messages ;
	public GUISkin myGUISkin;
	Transform childObj;
	public Text msgtext;
	GameObject guiController;
	static GameObject TextWindow;
	static GameObject GameMessages;
	static GameObject SettingsWindow;
	static GameObject CBMainLayer;
	static GameObject BtnPause;
	static GameObject BtnJournal;
	GameObject optionsPanel;
	static GUIText StatsText;
	public bool drawDialog;
	GameObject actionBtn;
	Color tempColor;
	public Sprite actionBtnSprite;
	public List<Texture2D> images = new List<Texture2D>();

	
	
	/// <summary>
	/// Each Awake overwrites Instance, so with several Dialogs the last one to wake is the one
	/// reached through it.
	/// </summary>
	public static Dialogs Instance { get; private set; }
	void Awake()
	{
		Instance = this;
		guiController = GameObject.Find ("guiController");
		actionBtn = GameObject.Find ("ActionBtn");
		// TopMessage and CBMainLayer are looked up as siblings under this object's parent, and
		// they are kept in static fields shared by all instances.
		GameMessages = transform.parent.Find ("TopMessage").gameObject;
		CBMainLayer = transform.parent.Find ("CBMainLayer").gameObject;
		childObj = msgtext.transform;
		manager = DialogueManager.LoadDialogueFile(dialogueFile);
	}
	
	void OnGUI()
	{
		
		if (drawDialog)
		{
			CBMainLayer.SetActive(false);
			// OnGUI can run several times per frame, so while the dialogue is open, these hide
			// calls repeat every time it runs.
			guiController.SendMessage ("Deactivate3");
			GUI.skin = myGUISkin;
			GUILayout.BeginArea(new Rect(20, 30, Screen.width - 40, Screen.height));
			
			// Lines from speakers other than "Player" are drawn grey. The old content color is
			// restored right after so later controls are not tinted.
			if (currentChoice.speaker != "Player")
			{
				tempColor = GUI.contentColor;
				GUI.contentColor = Color.grey;
				GUILayout.Label(currentChoice.dialogue);
				GUI.contentColor = tempColor;
			}
			else
			{
				GUILayout.Label(currentChoice.dialogue);
			}
			
			
			if (currentDialogue.GetChoices().Length > 1)
			{  //В случае, если на данный момент сцены есть несколько вариантов нажать кнопку
				//Сортируем выбор
				Dialogue.Choice[] choices = currentDialogue.GetChoices();
				// Choices are ordered by comparing their userData strings, e.g. userData "1" and
				// "2" put the "1" choice first, whatever order the dialogue lists them in.
				Array.Sort(choices,
				           delegate(Dialogue.Choice o1, Dialogue.Choice o2) {
					return o1.userData.CompareTo(o2.userData);
				});
				
				GUILayout.BeginArea(new Rect(0, Screen.height - 200, Screen.width, Screen.height));
				GUILayout.BeginVertical();
				foreach (Dialogue.Choice choice in choices)
				{
					if (GUILayout.Button(choice.dialogue))
					{
						currentDialogue.PickChoice(choice);
						currentChoice = choice;
					}
				}
				GUILayout.EndVertical();
				GUILayout.EndArea();
			}
			else if (currentDialogue.GetChoices().Length == 1  )
			{
				
			GUILayout.BeginArea(new Rect(0, Screen.height - 200, Screen.width, Screen.height));
			
				if (GUILayout.Button(" >"))
				{
					currentChoice = currentDialogue.GetChoices()[0];
					currentDialogue.PickChoice(currentChoice);
					
				

				}
			GUILayout.EndArea();
				// userData of the form "image:N" shows images[N]. For "image:2", Substring(6)
				// gives "2" and images[2] is drawn at (0,100). A non-numeric N makes int.Parse
				// throw, and an N past the list makes the index throw.
				if (currentChoice.userData.IndexOf("image:")==0)
				{
					Debug.Log(currentChoice.userData.Substring(6));
					
					int imgid = int.Parse(currentChoice.userData.Substring(6));
					Texture2D image = images[imgid];
					
					GUI.DrawTexture(new Rect(0,100,image.width,image.height),image);
				}
			}
			else
			{
				// With no choices left the dialogue ends. timeScale goes back to 1, drawDialog is
				// cleared, and the main layer and all controls are shown again.
				PlayerStats.Instance.actionBtnPressed = false;
				Time.timeScale = 1f;
				DrawDialogOff();
				CBMainLayer.SetActive(true);
				guiController.SendMessage("Activate3");
	}

			GUILayout.EndArea();
		}
	}


	
	/// <summary>
	/// The dialogue must exist and have at least one choice, since the first choice is taken and
	/// picked at once so the opening line is ready before OnGUI draws.
	/// </summary>
	public void DrawDialogOn(string dialogId){
		
		currentDialogue = manager.GetDialogue(dialogId);
		currentChoice = currentDialogue.GetChoices()[0];
		currentDialogue.PickChoice(currentChoice);
		
		drawDialog = true;

		Debug.Log("DrawDialogOn");
	}

	/// <summary>
	/// Besides stopping the drawing, this resets the shared interaction name and pressed flag in
	/// PlayerStats and puts back the action button's default sprite, so the next action starts from
	/// a clean state.
	/// </summary>
	public void DrawDialogOff(){
		drawDialog = false;

		PlayerStats.Instance.iteractionObject=string.Empty;
		actionBtn.GetComponent<Image>().sprite=actionBtnSprite;
		PlayerStats.Instance.actionBtnPressed = false;
		Debug.Log("DrawDialogOff");
	}
	
	public void ActionOn(string msg){
		msgtext.text = msg;
		childObj.gameObject.SetActive(true);

	}
	/// <summary>
	/// Unlike ActionOn, this also clears drawDialog, so hiding the message ends any dialogue being
	/// drawn.
	/// </summary>
	public void ActionOff(){
		msgtext.text = string.Empty;
		drawDialog = false;
		childObj.gameObject.SetActive(false);
		
	}
	
	
	}
