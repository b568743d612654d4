using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;


[Serializable]
public class TowerSelector : MonoBehaviour
{
	public Image HelpScreen;
	public Sprite PowerUpHelp;
	public Sprite TowerHelp;
	public Sprite LockIcon;
	public Text igcMoneytxt;

	public Text[] costs;
	public Text[] names;
	public Image[] Exclamations;

	public Sprite UnchosenIcon;
	public Sprite CantChooseIcon;
	public Sprite UnchosenPowerupIcon;

	public Text nightmareApproaching;

	private int numTowersDisplay = 4;
	public Sprite[] togglePowerUp;
	public List<Button> DisplayedImages;
	public Text[] SelectStatus;
	public List<Image> PUSelectedIcons;

	public List<Image> IGCIcons;

	public Text DescBarText;

	public List<Text> SmallPowerupCounters;
	public List<Text> BigPowerupCounters;

	public List<Image> SelectStatusFrame;
	public List<Image> SelectedIcons;

	public Canvas AskGoToStore;

	public List<Image> FrameRedCircles;
	public List<Image> CurrencyFrames;
	public List<Image> CoinsIcons;
	public Image play;
	public Text playtext;
	Button duh;
	public Sprite GrayFrame;
	public Sprite BlueFrame;
	public Sprite RedFrame;

	private int DisplayStartIndex;
	private int DisplayEndIndex;
	private int NumberTowersAllowed = 5;

	private string[] nightmareAnimation;
	private int nightmareAnimCounter;

	private bool isTowers;
	private int selectedCounter;
	private Dictionary<string, bool> selected;
	private List<string> TowersAvailableThisLevel;
	static private List<Tower> TowerSelectables;
	static private List<string> UnlockedTowers;
	static private List<GameObject> DisplayedModels;
	private string levelName;
	private List<string> newUnlockNames;
	private List<string> StoreTowers;


	private int PUselectedCounter;
	private Dictionary<string, bool> PUSelected;
	static private List<PowerupData> AllPowerUps;
	public Text flashlightCounter;
	public Text freezeCounter;

	public Text inGameCurrencyCount;

	void Awake()
	{
		if (!PlayerPrefs.HasKey ("AllUnlockedTowers")) 
		{
			PlayerPrefs.SetString("AllUnlockedTowers","Soldier,Penguin,/");
			PlayerPrefs.Save();
		}

		if (!PlayerPrefs.HasKey("StoreTowers"))
		{
			PlayerPrefs.SetString("StoreTowers",string.Empty);
			PlayerPrefs.Save();
		}
		freezeCounter.text = 'x' + PowerUpInventory.Instance.freeze.Uses.ToString();
		flashlightCounter.text = 'x' + PowerUpInventory.Instance.flashLight.Uses.ToString();
	}

	// Use this for initialization
	void Start () 
	{
		if(PlayerPrefs.GetString("CameFrom") == "Other")
		{
			levelName = LevelInfoTS.GetLevelName(PlayerPrefs.GetInt("IntLevelWanted"));
		}
		else if(PlayerPrefs.GetString("CameFrom") == "LS")
		{
			levelName = PlayerPrefs.GetString("StringLevelWanted");
		}
		else
		{
			levelName = "attic1";
		}
		TowersAvailableThisLevel = LevelInfoTS.GetAvailableTowers(levelName);
		StoreTowers = GetStoreTowers();
		if(StoreTowers != null)
		{
			for(int i = 0; i < StoreTowers.Count; i++)
			{
				TowersAvailableThisLevel.Add(StoreTowers[i]);
			}
		}
		HelpScreen.enabled = false;
		PlayerPrefs.SetString("ChosenTowers", string.Empty);

		UnlockedTowers = new List<string>();
		TowerSelectables = GetComponent<TowerData>().SendTowers();
		AllPowerUps = PowerUpData.GetPowerData();
		isTowers = true;
		selectedCounter = 0;
		PUselectedCounter = 0;
		DisplayedModels = new List<GameObject>();
		newUnlockNames = new List<string>();
		UnlockedTowersStringParse();
		PUSelected = new Dictionary<string, bool>(); 
		selected = new Dictionary<string, bool>();


		//Nightmare Coming Animation
		nightmareAnimation = new string[4]{"Nightmares approaching", "Nightmares approaching .", "Nightmares approaching ..", "Nightmares approaching ..." };
		nightmareAnimCounter = 0;
		InvokeRepeating("playNightmareAnimation", 0, .5f);
		foreach(Tower tower in TowerSelectables)
		{
			selected.Add(tower.key, false);
			if(TowersAvailableThisLevel.Contains(tower.key))
			{
				tower.value = true;
				if(!UnlockedTowers.Contains(tower.key))
				{
					newUnlockNames.Add(tower.key);
					UnlockedTowers.Add(tower.key);
				}
			}
			else if(UnlockedTowers.Contains(tower.key))
			{
				tower.value = true;
			}
		}
		NewTowerDisplay(0, 3);
		foreach(PowerupData item in AllPowerUps)
		{
			PUSelected.Add(item.name, false);
		}
		if(TowersAvailableThisLevel.Count < NumberTowersAllowed)
		{
			for(int i = TowersAvailableThisLevel.Count; i < NumberTowersAllowed; i++)
			{
				SelectedIcons[i].sprite = CantChooseIcon;
			}

		}
		igcMoneytxt.text = Unibiller.GetCurrencyBalance("Gold Coin").ToString ();

	}

	void Update()
	{
		inGameCurrencyCount.text = Unibiller.GetCurrencyBalance("Gold Coin").ToString();
		if(selectedCounter > 0)
		{
			play.color = new Color(play.color.r, play.color.g, play.color.b, 255);
			playtext.color = new Color(playtext.color.r, playtext.color.g, playtext.color.b, 255);

		}
		else if(selectedCounter < 1)
		{
			play.color = new Color(play.color.r, play.color.g, play.color.b, 0);
			playtext.color = new Color(playtext.color.r, playtext.color.g, playtext.color.b, 0);

		}
		if(HelpScreen.enabled && Input.GetMouseButtonDown(0))
		{
			HelpScreen.enabled = false;
		}
	}

	void OnDestroy()
	{
		SaveUnlockTowers();
	}

	void playNightmareAnimation()
	{
		nightmareAnimCounter++;
		if(nightmareAnimCounter >= 4)
		{
			nightmareAnimCounter = 0;
		}
		nightmareApproaching.text = nightmareAnimation[nightmareAnimCounter];
	}

	private void UnlockedTowersStringParse()
	{
		string saveString = PlayerPrefs.GetString("AllUnlockedTowers");
		for(int i = 0; i < saveString.Length; i++)
		{
			if(saveString[i] == '/')
			{
				break;
			}
			string sub = string.Empty;

			for(; saveString[i] != ','; i++)
			{
				sub += saveString[i];
			}
			UnlockedTowers.Add(sub);
		}
	}

	public static void SaveUnlockTowers()
	{
		string saveString = string.Empty;

		for(int i = 0; i < UnlockedTowers.Count; i++)
		{
			saveString += UnlockedTowers[i];
			saveString += ',';
		}
		saveString += '/';

		PlayerPrefs.SetString("AllUnlockedTowers", saveString);
		PlayerPrefs.Save();
	}

	//Method: void NewTowerDisplay(int start, int end)
	//**********************************************
	//Input: int start, int end
	//********************************************
	//Purpose: Change which frames get displayed based on where start and where end is.  Also, start and end are automatically processed to wrap around
	//*****************************
	//Notes: Only here to present towers and not the power ups
	//*************************

	private void NewTowerDisplay(int start, int end)
	{
		if(isTowers == false)
		{
			DisplayPowerups();
			return;
		}
		//Make sure that the powerup costs texts are not displayed when showing Towers
		for(int i = 0; i < numTowersDisplay; i++)
		{
			BigPowerupCounters[i].color = new Color(BigPowerupCounters[i].color.r, BigPowerupCounters[i].color.g, BigPowerupCounters[i].color.b, 0);
			costs[i].color = new Color(costs[i].color.r, costs[i].color.g, costs[i].color.b, 255);
			FrameRedCircles[i].color = new Color(FrameRedCircles[i].color.r, FrameRedCircles[i].color.g, FrameRedCircles[i].color.b, 0);
			CurrencyFrames[i].color = new Color(CurrencyFrames[i].color.r, CurrencyFrames[i].color.g, CurrencyFrames[i].color.b, 255);
			CoinsIcons[i].color = new Color(CoinsIcons[i].color.r, CoinsIcons[i].color.g, CoinsIcons[i].color.b, 255);
			FrameRedCircles[i].color = new Color(FrameRedCircles[i].color.r, FrameRedCircles[i].color.g, FrameRedCircles[i].color.b, 0);
		}

		int frameIndex = 0;
		int towerIndex2 = 0;
		int towerIndex3 = 0;

		//Sets up whcih towers will be displayed in the frames/buttons based on the start argument
		//***********************

		if(start + 1 > TowerSelectables.Count - 1)
		{
			towerIndex2 = 0;
		}
		else
		{
			towerIndex2 = start + 1;
		}

		if(end - 1 < 0)
		{
			towerIndex3 = TowerSelectables.Count - 1;
		}
		else
		{
			towerIndex3 = end - 1;
		}

		List<int> toDisplay = new List<int>
		{
			start,
			towerIndex2,
			towerIndex3,
			end
		};
		//***************************

		//Puts the processed index through the frames based on what 
		//the player has selected or can not select
		foreach(int index in toDisplay)
		{
			if(selected[TowerSelectables[index].key])
			{
				names[frameIndex].text = TowerSelectables[index].key;
				
				costs[frameIndex].text = TowerSelectables[index].cost.ToString();
				
				SelectStatus[frameIndex].text = "Drop";
				// Start: Change frame slot displays to show selection status and index of tower
				DisplayedImages[frameIndex].GetComponent<Image>().sprite = TowerSelectables[index].sprite;
				DisplayedImages[frameIndex].GetComponent<Image> ().color = Color.white;
				SelectStatusFrame[frameIndex].sprite = GrayFrame;
				//End: Change frame slot displays to show selection status and index of tower
				
				
				//Show that the tower is not buyable with in game currency 
				IGCIcons[frameIndex].color = new Color(IGCIcons[frameIndex].color.r, IGCIcons[frameIndex].color.g, IGCIcons[frameIndex].color.b, 0);
				if(newUnlockNames.Contains(TowerSelectables[index].key))
				{
					Exclamations[frameIndex].color = new Color(Exclamations[frameIndex].color.r, Exclamations[frameIndex].color.g, Exclamations[frameIndex].color.b,255);
				}
				else
				{
					Exclamations[frameIndex].color = new Color(Exclamations[frameIndex].color.r, Exclamations[frameIndex].color.g, Exclamations[frameIndex].color.b,0);
				}
				frameIndex++;
			}
			else if(TowerSelectables[index].value)
			{
				names[frameIndex].text = TowerSelectables[index].key;
				
				costs[frameIndex].text = TowerSelectables[index].cost.ToString();
				
				SelectStatus[frameIndex].text = "Add";
				// Start: Change frame slot displays to show selection status and index of tower
				DisplayedImages[frameIndex].GetComponent<Image>().sprite = TowerSelectables[index].sprite;
				DisplayedImages[frameIndex].GetComponent<Image> ().color = Color.white;
				SelectStatusFrame[frameIndex].sprite = BlueFrame;
				//End: Change frame slot displays to show selection status and index of tower
				
				
				//Show that the tower is not buyable with in game currency 
				IGCIcons[frameIndex].color = new Color(IGCIcons[frameIndex].color.r, IGCIcons[frameIndex].color.g, IGCIcons[frameIndex].color.b, 0);
				if(newUnlockNames.Contains(TowerSelectables[index].key))
				{
					Exclamations[frameIndex].color = new Color(Exclamations[frameIndex].color.r, Exclamations[frameIndex].color.g, Exclamations[frameIndex].color.b,255);
				}
				else
				{
					Exclamations[frameIndex].color = new Color(Exclamations[frameIndex].color.r, Exclamations[frameIndex].color.g, Exclamations[frameIndex].color.b,0);
				}
				frameIndex++;
			}
			else
			{
				names[frameIndex].text = TowerSelectables[index].key;
				
				costs[frameIndex].text = TowerSelectables[index].cost.ToString();
				
				SelectStatus[frameIndex].text = TowerSelectables[index].price.ToString();
				
				// Start: Change frame slot displays to show selection status and index of tower
				DisplayedImages[frameIndex].GetComponent<Image>().sprite = TowerSelectables[index].sprite;
				DisplayedImages[frameIndex].GetComponent<Image> ().color = Color.grey;
				SelectStatusFrame[frameIndex].sprite = RedFrame;
				//End: Change frame slot displays to show selection status and index of tower
				
				
				//Show that the tower is buyable with in game currency 
				IGCIcons[frameIndex].color = new Color(IGCIcons[frameIndex].color.r, IGCIcons[frameIndex].color.g, IGCIcons[frameIndex].color.b, 255);
				Exclamations[frameIndex].color = new Color(Exclamations[frameIndex].color.r, Exclamations[frameIndex].color.g, Exclamations[frameIndex].color.b,0);
				frameIndex++;
			}
		}
		
		DisplayStartIndex = start;
		DisplayEndIndex = end;
	}
	
	//Method: public void madeDecision(Button button)
	//**********************************************
	//Input: Which button was pressed in the OnClick
	//********************************************
	//Purpose: Adds or drops the tower or power up shown in the pressed frame
	//*****************************
	//Notes:For use in the OnClick() so it can identify and detect where the player's selections are
	//*************************
	public void madeDecision(Button button)
	{
		//splits based on which button was clicked
		int index = -1;
		if(button.name == "status1")
		{
			index = 0;
		}
		else if(button.name == "status2")
		{
			index = 1;
		}
		else if(button.name == "status3")
		{
			index = 2;
		}
		else if(button.name == "status4")
		{
			index = 3;
		}
		if(IGCIcons[index].color.a > 0)
		{
			return;
		}
		if(isTowers)
		{
			TowerDecision(index);
		}
		else
		{
			PowerupDecision(index);
		}
	}

	//****************************************
	//Method: private void SaveTowersSelected()
	//****************************************
	//Purpose: updates the save data for the selected towers in PlayerPrefs using a long string
	//******************************
	//Notes: string saving format: xx,xx,xx,/
	//The data gets saved as "tower1,tower2,tower3,/"  So a call to
	//get the saved data would be PlayerPrefs.GetString("ChosenTowers"), then just parse the string...
	//***********************************
	private void SaveTowersSelected()
	{
		string saveString = string.Empty;
		for(int i = 0; i < TowerSelectables.Count; i++)
		{
			if(selected[TowerSelectables[i].key])
			{
				saveString += TowerSelectables[i].key;
				saveString += ',';
			}
		}
		saveString += '/';
		
		PlayerPrefs.SetString("ChosenTowers", saveString);
		PlayerPrefs.Save();

		if(selectedCounter > 0)
		{
			int slot = 0;
			for(int i = 0; i < AllPowerUps.Count; i++)
			{
				if(PUSelected[AllPowerUps[i].name])
				{
					PowerUpInventory.setPowerup(slot, AllPowerUps[i].name);
					slot++;
				}
			}
		}
	}

	//***********************************************
	//Method: public static List<string> ParseSelectedTowers()
	//***********************************************
	//purpose: Gets the stored saved data from PlayerPrefs and puts the tower names into a List<string> to give to the player manager to start the game
	//********************
	//Notes:  Should only be called once on the last option the player decides on (e.g. select towers, command, or start the game)
	//********************
	public static List<string> ParseSelectedTowers()
	{
		string saveString = PlayerPrefs.GetString("ChosenTowers");
		List<string> returnList = new List<string>();
		int i = 0;
		if(saveString == string.Empty)
		{
			return null;
		}
		for(; saveString[i] != '/'; i++)
		{
			string key = string.Empty;
			for(; saveString[i] != ','; i++)
			{
				key += saveString[i];
			}
			returnList.Add(key);
		}
		return returnList;
	}

	//****************************************
	//Method: public void doneSelecting()
	//*********************
	//Purpose: saves all the unlocks data and all tower selections and goes to the selected level
	//**********************
	//Notes: level it loads is based on either the level they chose or the level they got to
	//**********************
	public void doneSelecting()
	{
		if(selectedCounter < 1)
		{
			return;
		}
		SaveTowersSelected();
		SaveUnlockTowers();
		PlayerPrefs.SetString("StoreTowers", string.Empty);
		PlayerPrefs.Save();
		Application.LoadLevel(levelName);

	}

	//****************************************
	//Method: private void GoToStore()
	//********************
	//Purpose: Remembers whether towers or power ups were shown and takes the player to the store
	//*************************
	private void GoToStore()
	{
		if(isTowers)
		{
		PlayerPrefs.SetInt("CameFromTowerSelector", 1);
		}
		else
		{
			PlayerPrefs.SetInt("CameFromTowerSelector", -1);
		}
		PlayerPrefs.Save();
		Application.LoadLevel("Store");
	}
	
	//Method: public void switchToggleSteps(Image currentStep)
	//*********************************************
	//Input: The image that you pressed on that should exchange sprites/step types
	//*********************************************
	//Purpose: Lets an Image sprite change from Towers and PowerUps
	//*************************************************
	//Notes: Could be simplified since it would just move between two sprites
	//*************************************************
	public void switchToggleSteps(Image currentStep)
	{
		Image rightArrow = GameObject.Find("Right").GetComponent<Image>();
		Image leftArrow = GameObject.Find("Left").GetComponent<Image>();

		if(currentStep.sprite.name == "stepsTower")
		{

			currentStep.sprite = togglePowerUp[1];
			isTowers = false;
			rightArrow.color = new Color(rightArrow.color.r, rightArrow.color.g, rightArrow.color.b, 0);
			leftArrow.color = new Color(leftArrow.color.r, leftArrow.color.g, leftArrow.color.b, 0);
		}
		else
		{
			currentStep.sprite = togglePowerUp[0];
			isTowers = true;
			rightArrow.color = new Color(rightArrow.color.r, rightArrow.color.g, rightArrow.color.b, 255);
			leftArrow.color = new Color(leftArrow.color.r, leftArrow.color.g, leftArrow.color.b, 255);
		}

		NewTowerDisplay(DisplayStartIndex, DisplayEndIndex);
	}
	
	//Method: NewTowerDisplay(DisplayStartIndex + numModelsDisplay, DisplayEndIndex + numModelsDisplay);
	//*************************************************************************
	//Purpose: Changes displayed frames to the next set of towers.  Here to just not include it in the argument
	//***********************
	public void Right()
	{
		if(isTowers == false)
		{
			return;
		}
		int start, end;
		if(DisplayStartIndex + numTowersDisplay > TowerSelectables.Count - 1)
		{
			start = DisplayStartIndex + numTowersDisplay - TowerSelectables.Count;
			end = start + 3;
		}
		else
		{
			start = DisplayStartIndex + numTowersDisplay;

			if(DisplayEndIndex + numTowersDisplay > TowerSelectables.Count - 1)
			{
				end = DisplayEndIndex + numTowersDisplay - TowerSelectables.Count;
			}
			else
			{
				end = DisplayEndIndex + numTowersDisplay;
			}

		}
		NewTowerDisplay(start, end);
	}
	
	//Method: NewTowerDisplay(DisplayStartIndex - numModelsDisplay, DisplayEndIndex - numModelsDisplay);
	//*************************************************************************
	//Purpose: Changes displayed frames to the previous set of towers.  Here to just not include it in the argument
	//***********************
	public void Left()
	{
		if(isTowers == false)
		{
			return;
		}
		int start;
		int end;
		if(DisplayStartIndex - numTowersDisplay < 0)
		{
			start = TowerSelectables.Count - numTowersDisplay + DisplayStartIndex;
			if(DisplayEndIndex - numTowersDisplay < 0)
			{
				end = start + 3;
			}
			else
			{
				end = DisplayEndIndex - numTowersDisplay;
			}
		}
		else
		{
			start = DisplayStartIndex - numTowersDisplay;
			end = start + 3;
		}
		Debug.Log(start.ToString() + '.' + end.ToString());
		NewTowerDisplay(start, end);
	}
	
	//Method: public void BackToLevelSelect()
	//****************************************
	//Purpose: Loads the level select scene
	//****************************************
	public void BackToLevelSelect()
	{
		Application.LoadLevel("LevelSelect");
	}

	public void LoadMenus()
	{
		Application.LoadLevel("4.6 Menu");
	}

	void DisplayPowerups()
	{
		for(int i = 0; i < AllPowerUps.Count; i ++)
		{
			costs[i].color = new Color(costs[i].color.r, costs[i].color.g, costs[i].color.b, 0);
			Exclamations[i].color = new Color(Exclamations[i].color.r, Exclamations[i].color.g, Exclamations[i].color.b, 0);
			BigPowerupCounters[i].color = new Color(BigPowerupCounters[i].color.r, BigPowerupCounters[i].color.g, BigPowerupCounters[i].color.b,255);
			CurrencyFrames[i].color = new Color(CurrencyFrames[i].color.r, CurrencyFrames[i].color.g, CurrencyFrames[i].color.b, 0);
			CoinsIcons[i].color = new Color(CoinsIcons[i].color.r, CoinsIcons[i].color.g, CoinsIcons[i].color.b, 0);
			FrameRedCircles[i].color = new Color(FrameRedCircles[i].color.r, FrameRedCircles[i].color.g, FrameRedCircles[i].color.b, 255);

			if(PUSelected[AllPowerUps[i].name])
			{
				names[i].text = AllPowerUps[i].name;
				DisplayedImages[i].GetComponent<Image>().sprite = AllPowerUps[i].FrameSprite;
				DisplayedImages[i].GetComponent<Image> ().color = Color.white;
				SelectStatus[i].text = "Drop";
				SelectStatusFrame[i].sprite = GrayFrame;
				IGCIcons[i].color = new Color(IGCIcons[i].color.r, IGCIcons[i].color.g, IGCIcons[i].color.b, 0);
				BigPowerupCounters[i].text = "x" + AllPowerUps[i].NumUses.ToString();
			}
			else if(AllPowerUps[i].NumUses > 0)
			{
				names[i].text = AllPowerUps[i].name;
				DisplayedImages[i].GetComponent<Image>().sprite = AllPowerUps[i].FrameSprite;
				DisplayedImages[i].GetComponent<Image> ().color = Color.white;
				SelectStatus[i].text = "Add";
				SelectStatusFrame[i].sprite = BlueFrame;
				IGCIcons[i].color = new Color(IGCIcons[i].color.r, IGCIcons[i].color.g, IGCIcons[i].color.b, 0);
				BigPowerupCounters[i].text = "x" + AllPowerUps[i].NumUses.ToString();
			}
			else if (AllPowerUps[i].NumUses <= 0)
			{
				names[i].text = AllPowerUps[i].name;
				DisplayedImages[i].GetComponent<Image>().sprite = AllPowerUps[i].FrameSprite;
				DisplayedImages[i].GetComponent<Image> ().color = Color.grey;
				SelectStatus[i].text = AllPowerUps[i].prices.ToString();
				SelectStatusFrame[i].sprite = RedFrame;
				IGCIcons[i].color = new Color(IGCIcons[i].color.r, IGCIcons[i].color.g, IGCIcons[i].color.b, 255);
				BigPowerupCounters[i].text = "x0";
			}
		}

		names[3].text = "None";
		DisplayedImages[3].GetComponent<Image>().sprite = LockIcon;
		SelectStatus[3].text = "None";
		SelectStatusFrame[3].sprite = RedFrame;
		IGCIcons[3].color = new Color(IGCIcons[3].color.r, IGCIcons[3].color.g, IGCIcons[3].color.b, 0);
		BigPowerupCounters[3].text = "0";

		//Make sure that the tower costs texts are not displayed when showing power ups
		costs[3].color = new Color(costs[3].color.r, costs[3].color.g, costs[3].color.b, 0);
		Exclamations[3].color = new Color(Exclamations[3].color.r, Exclamations[3].color.g, Exclamations[3].color.b, 0);
		BigPowerupCounters[3].color = new Color(BigPowerupCounters[3].color.r, BigPowerupCounters[3].color.g, BigPowerupCounters[3].color.b, 255);
		CurrencyFrames[3].color = new Color(CurrencyFrames[3].color.r, CurrencyFrames[3].color.g, CurrencyFrames[3].color.b, 0);
		CoinsIcons[3].color = new Color(CoinsIcons[3].color.r, CoinsIcons[3].color.g, CoinsIcons[3].color.b, 0);
		FrameRedCircles[3].color = new Color(FrameRedCircles[3].color.r, FrameRedCircles[3].color.g, FrameRedCircles[3].color.b, 255);
	}

	public static void AddNewTower(string name)
	{
		string saveString = PlayerPrefs.GetString("StoreTowers");
		string outString = string.Empty;

		if(saveString == string.Empty)
		{
			outString += name;
			outString += ',';
			outString += '/';

			PlayerPrefs.SetString("StoreTowers", outString);
			PlayerPrefs.Save();
		}
		else
		{
			List<string> returnList = new List<string>();
			int i = 0;
			for(; saveString[i] != '/' && i < saveString.Length; i++)
			{
				string key = string.Empty;
				for(; saveString[i] != ','; i++)
				{
					key += saveString[i];
				}
				returnList.Add(key);
			}
			returnList.Add(name);
			for(int j = 0; j < returnList.Count; j++)
			{
				outString += returnList[j];
				outString += ',';
			}
			outString += '/';
			
			PlayerPrefs.SetString("StoreTowers",outString);
			PlayerPrefs.Save();

		}
	}

	void TowerDecision(int index)
	{
		#region Selecting
		if(SelectStatus[index].text == "Add")
		{
			if(selectedCounter >= NumberTowersAllowed || selected[names[index].text])
			{
				return;
			}
			if(selectedCounter >= TowersAvailableThisLevel.Count)
			{
				return;
			}
			int i = 0;
			for(; i < TowerSelectables.Count; i++)
			{
				if(TowerSelectables[i].key == names[index].text)
				{
					break;
				}
			}

			SelectedIcons[selectedCounter].sprite = TowerSelectables[i].sprite;
			selected[names[index].text] = true;
			SelectStatusFrame[index].sprite = GrayFrame;
			SelectStatus[index].text = "Drop";
			selectedCounter++;
			
		}
		#endregion
		#region Dropping
		else if(SelectStatus[index].text == "Drop")
		{
			int i = 0;
			for(; i < TowerSelectables.Count; i++)
			{
				if(names[index].text == TowerSelectables[i].key)
				{
					break;
				}
			}
			if(!selected[TowerSelectables[i].key] || i == TowerSelectables.Count || selectedCounter < 1)
			{
				return;
			}
			selected[TowerSelectables[i].key] = false;
			int start = 0;
			//Does the restruction for Selected Sprites based on which one was deleted just now
			for(int j = 0; j < selectedCounter; j++)
			{
				if(TowerSelectables[i].sprite == SelectedIcons[j].sprite)
				{
					start = j;
					break;
				}
			}
			for(int j = start; j < selectedCounter - 1; j++)
			{
				SelectedIcons[j].sprite = SelectedIcons[j + 1].sprite;
			}
			SelectedIcons[selectedCounter - 1].sprite = UnchosenIcon;
			selectedCounter --;
			SelectStatusFrame[index].sprite = BlueFrame;
			SelectStatus[index].text = "Add";
		}
		#endregion
	}

	void PowerupDecision(int index)
	{
		if(index == 3)
		{
			return;
		}

		if(SelectStatus[index].text == "Add")
		{
			if(PUselectedCounter >= 2 || PUSelected[names[index].text])
			{
				Debug.Log("Should Return");
				return;
			}
			int i = 0;
			for(i = 0; i < AllPowerUps.Count; i++)
			{
				if(AllPowerUps[i].name == names[index].text)
				{
					break;
				}
			}

			PUSelected[AllPowerUps[i].name] = true;
			PUSelectedIcons[PUselectedCounter].sprite = AllPowerUps[i].IconSprite;
			SelectStatusFrame[i].sprite = GrayFrame;
			SelectStatus[index].text = "Drop";
			SmallPowerupCounters[PUselectedCounter].text = AllPowerUps[i].NumUses.ToString();
			PUselectedCounter++;
			
		}
		else if(SelectStatus[index].text == "Drop")
		{
			int i = 0;
			for(i = 0; i < AllPowerUps.Count; i++)
			{
				if(AllPowerUps[i].name == names[index].text)
				{
					Debug.Log("Name of Powerup:" + AllPowerUps[i].name);
					break;
				}
			}
			if(!PUSelected[AllPowerUps[i].name] || i == AllPowerUps.Count || PUselectedCounter < 1)
			{
				return;
			}
			int start = 0;
			//Does the restruction for Selected Sprites based on which one was deleted just now
			for(int j = 0; j < PUselectedCounter; j++)
			{
				if(AllPowerUps[i].IconSprite == PUSelectedIcons[j].sprite)
				{
					Debug.Log("Found Sprite:" + j.ToString());
					start = j;
					break;
				}
			}
			for(int j = start; j < PUselectedCounter - 1; j++)
			{
				PUSelectedIcons[j].sprite = PUSelectedIcons[j + 1].sprite;
				SmallPowerupCounters[j].text = SmallPowerupCounters[j + 1].text;
			}
			PUSelected[AllPowerUps[i].name] = false;
			PUSelectedIcons[PUselectedCounter - 1].sprite = UnchosenPowerupIcon;
			SmallPowerupCounters[PUselectedCounter - 1].text = "x0";
			PUselectedCounter --;
			SelectStatusFrame[i].sprite = BlueFrame;
			SelectStatus[index].text = "Add";
		}
	}
	
	//gets the stored saved data from PlayerPrefs
	//Gets what ever the player feels like buying for the selectable towers
	//Should be reset after the player gets to the select towers screen
	//List returned in the order they got the powerup
	private List<string> GetStoreTowers()
	{
		if(PlayerPrefs.GetString("StoreTowers") != string.Empty)
		{
			string saveString = PlayerPrefs.GetString("StoreTowers");
			List<string> returnList = new List<string>();
			int i = 0;

			for(; saveString[i] != '/'; i++)
			{
				string key = string.Empty;

				for(; saveString[i] != ','; i++)
				{
					key += saveString[i];
				}

				returnList.Add(key);
			}
			//Resets the playerprefs for the store system
			PlayerPrefs.SetString("StoreTowers", string.Empty);
			PlayerPrefs.Save();
			return returnList;
		}
		return null;
	}

	public void GetDescription(Button button)
	{
		//splits based on which button was clicked
		int index = -1;
		if(button.name == "item1")
		{
			index = 0;
		}
		else if(button.name == "item2")
		{
			index = 1;
		}
		else if(button.name == "item3")
		{
			index = 2;
		}
		else if(button.name == "item4")
		{
			index = 3;
		}
		if(isTowers)
		{
			DescBarText.text = TowerData.GetDesc(names[index].text);
		}
		else if (!isTowers)
		{
			if(index == 3)
			{
				DescBarText.text = "NONE";
			}
			else
			{
				DescBarText.text = AllPowerUps[index].Description;
			}
		}
	}

	public void ShowHelp()
	{
		if(HelpScreen.enabled == true)
		{
			return;
		}
		if(isTowers)
		{
			HelpScreen.GetComponent<Image>().sprite = TowerHelp;

		}
		else if(!isTowers)
		{
			HelpScreen.GetComponent<Image>().sprite = PowerUpHelp;
		}
		HelpScreen.enabled = true;
	}
}
