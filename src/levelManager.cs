/*
 * Central game controller. It seeds progress in PlayerPrefs on the first run, counts launches to
 * show interstitials, and moves between the main menu, stage select and play. Progress for each
 * tier is kept in stage, stageB and stageC, with stageLevel naming the tier (1 to 3). loadLevel
 * maps a level within a tier to an index into levelObjs, and nextLv advances that level and saves
 * new highs. The static stateBool decides whether Escape quits (false) or returns to the menu
 * (true).
 */
using UnityEngine;

public class levelManager : MonoBehaviour {

	public static string stageLevelName = "Basic ";
	
	public GameObject menuObj;
	public GameObject menuPlayObj;
	public GameObject stageMenuObj;
	public GameObject stageSelectObj;

	

	public int levelNum;
	public TextMesh stageTxt;

	/// <summary>
	/// One list for all tiers: Basic levels sit at their own index, Advance levels are offset by
	/// 100 and Expert by 200, so Expert level 100 needs index 300.
	/// </summary>
	public GameObject[] levelObjs;
	
	public int nowStage;
	public static bool stateBool;

    private int nowLevel;
    
    private int playNum;

	void Start () 
	{
			menuObj.SetActive(true);
			// A missing first key reads as 0, so this branch runs once and starts every tier at
			// level 1.
			if(PlayerPrefs.GetInt("first") == 0)
			{
				PlayerPrefs.SetInt("stageLevel",1);
				PlayerPrefs.SetInt("stage",1);
				PlayerPrefs.SetInt("stageB",1);
				PlayerPrefs.SetInt("stageC",1);
			
				PlayerPrefs.SetInt("first",1);
			}
			
			ActiveCheck();
		    
	}
	
	public void stageSelect()
	{
			menuHide();
		  GameObject.Find("buttonStart").GetComponent<_btnStart>().OnMouseUp();
		   stateBool = false;
	}
	
	void ActiveCheck()
	{
			playNum = PlayerPrefs.GetInt("playNum");
			
			// The counter runs from 1 to 8 on successive launches; the launch that finds 8 resets
			// it to 0 and requests an interstitial, so one launch in nine shows one.
			if(playNum > 7)
			{
					PlayerPrefs.SetInt("playNum", 0);
					GameObject.Find ("AdvertisementManager").GetComponent<admobMenu>().InterstitialShow();
			}else
			{
					playNum ++;
					PlayerPrefs.SetInt("playNum", playNum);
			}
			
	}
	
	 void Update() {
		if (Input.GetKeyUp(KeyCode.Escape)) 
		{
			
			// Escape quits from the main menu and otherwise returns to it.
			if(!stateBool)
			{
				Application.Quit (); 
			}else
			{
				reset ();
			}
	    }
	}
	
	/// <summary>
	/// Hides the current level and all play menus, moves the main menu back to the origin and
	/// reloads the saved tier and level number.
	/// </summary>
	public void reset () {
		
		 levelObjs[nowLevel].SetActive(false);
		 stageSelectObj.SetActive(false);
		 stageMenuObj.SetActive(false);
		 menuPlayObj.SetActive(false);
		 
		 menuObj.transform.position = new Vector3(0,0,0);
		 
		 stateBool = false;
		 
		 continuePlay();

	}
	
	public void menuHide()
	{
			// The menu is moved out to x -5 rather than deactivated, and stateBool switches Escape
			// to returning to the menu.
			menuObj.transform.position = new Vector3(-5,0,0);
		 stateBool = true;
		 
	}
	
	public void startLv () {
		loadLevel(1);
	}
	
	public void continuePlay(){
		
			if(PlayerPrefs.GetInt("stageLevel") == 1)
			{
				levelNum = PlayerPrefs.GetInt("stage");
				stageLevelName = "Basic ";
			}else if(PlayerPrefs.GetInt("stageLevel") == 2)
			{
					levelNum = PlayerPrefs.GetInt("stageB");
					stageLevelName = "Advance ";
			}else if(PlayerPrefs.GetInt("stageLevel") == 3)
			{
					levelNum = PlayerPrefs.GetInt("stageC");
					stageLevelName = "Expert ";
			}

	}
	
	public void nextLv () {
		
			// Level 100 ends the tier: setLevelComplete stores 101, which the checks for values
			// below 100 treat as finished, and then the menu returns.
			if(levelNum == 100)
			{
					setLevelComplete ();	
					reset();
					return;
			}
		
			levelNum ++;
			
			loadLevel(levelNum);
			
			if(PlayerPrefs.GetInt("stageLevel") == 1)
			{
				// Only progress beyond the saved value is stored, and only below 100; finishing
				// level 100 is recorded by setLevelComplete.
				if(levelNum > PlayerPrefs.GetInt("stage")){
					
					if(levelNum<100)
					{
						PlayerPrefs.SetInt("stage",levelNum);
					}
			    }
			}else if(PlayerPrefs.GetInt("stageLevel") == 2)
			{
					if(levelNum<100)
					{
						if(levelNum > PlayerPrefs.GetInt("stageB"))
						{
							PlayerPrefs.SetInt("stageB",levelNum);
						}
					}
			}else if(PlayerPrefs.GetInt("stageLevel") == 3)
			{
					if(levelNum<100)
					{
						if(levelNum > PlayerPrefs.GetInt("stageC"))
						{
							PlayerPrefs.SetInt("stageC",levelNum);
						}
					}
			}
			
	}
	
	public void loadLevel (int level) {
			stageTxt.text = stageLevelName+level.ToString();
			
			if(PlayerPrefs.GetInt("stageLevel") == 1)
			{
					level = level;
			}else if(PlayerPrefs.GetInt("stageLevel") == 2)
			{
					level = level+100;			
			}else if(PlayerPrefs.GetInt("stageLevel") == 3)
			{
					level = level+200;			
			}

			
			
		    // The previous index is turned off before the new one is shown; for example, Advance
		    // level 5 becomes index 105, which hides 104 and shows 105.
		    if (level != 0)
		       levelObjs[level - 1].SetActive(false);
		       	     
		    // nowLevel keeps the index into levelObjs so that reset hides the right object.
		    nowLevel = level;
		    levelObjs[level].SetActive(true);
		    
		    menuPlayObj.SetActive(true);
			
	}
	
	void setLevelComplete(){
      
			if(PlayerPrefs.GetInt("stageLevel") == 1)
			{
				PlayerPrefs.SetInt("stage", levelNum+1);
			}else if(PlayerPrefs.GetInt("stageLevel") == 2)
			{
				PlayerPrefs.SetInt("stageB", levelNum+1);
			}else if(PlayerPrefs.GetInt("stageLevel") == 3)
			{
				PlayerPrefs.SetInt("stageC", levelNum+1);
			}
      
	}
	
}
