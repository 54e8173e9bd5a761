/*
 * Arrow button that cycles the stage-select screen through the Basic, Advance and Expert tiers.
 * Start resets the view to Basic. Each release reads the current tier from stageLevel, steps it,
 * and writes it back together with the tier's label and saved progress. It then retextures the 100
 * stage buttons so that only reached stages can be clicked.
 */
using UnityEngine;

public class _btnStageLevelMove : MonoBehaviour {
	
		/// <summary>
		/// 1 steps forward and wraps around to Basic; 2 steps back and stops at Basic.
		/// </summary>
		public int type;
	
    	public TextMesh stageLevelNameTxt;
		public Texture[] stageBtnTex;
		
		/// <summary>
		/// Added to each button index in the unlock test; it holds 0 here, so button i unlocks when
		/// i is at most the saved stage.
		/// </summary>
		private int rangeNum;	

		private int stage;
		

    	private Vector3 defScale;
    	private GameObject obj;


		private int totalLevel = 3;
		public int nowLevel = 1;
		

	void Start () {
	    defScale = transform.localScale;	
	 	stageLevelNameTxt.text = "Basic 1~100";   
	 	PlayerPrefs.SetInt("stageLevel",1);
	 	stage = PlayerPrefs.GetInt("stage");
	 	levelManager.stageLevelName = "Basic ";
	}
	
	void OnMouseDown()
	{
	    transform.localScale = defScale*0.9f;
	}

    void OnMouseUp()
    {
        transform.localScale = defScale;
        
        
        if(type == 1)
        {
        		nextLevel();
        }
        else if(type ==2 )
        {
        		nextLevel();
        }
        
       	audio.Play();
    }
    
    void nextLevel()
    {
    		nowLevel = PlayerPrefs.GetInt("stageLevel");
    		if(type == 1)
    		{
    				// From Expert (3) the forward arrow wraps to Basic (1).
    				if(nowLevel<totalLevel)
    				{
    						nowLevel++;
    				}else
    				{
    						nowLevel = 1;
    				}
    		}else if(type == 2)
    		{
    				if(nowLevel>1)
    				{
    						nowLevel--;
    				}
    		}

			if(nowLevel == 1)
			{
					stageLevelNameTxt.text = "Basic 1~100";
				  PlayerPrefs.SetInt("stageLevel",1);
				  stage = PlayerPrefs.GetInt("stage");		
				  levelManager.stageLevelName = "Basic ";
									
			}else if(nowLevel == 2)
			{
					stageLevelNameTxt.text = "Advance 1~100";
				  PlayerPrefs.SetInt("stageLevel",2);
				  stage = PlayerPrefs.GetInt("stageB");		
				  levelManager.stageLevelName = "Advance ";		
			}else if(nowLevel == 3)
			{
					stageLevelNameTxt.text = "Expert 1~100";
				  PlayerPrefs.SetInt("stageLevel",3);
				  stage = PlayerPrefs.GetInt("stageC");	
				  levelManager.stageLevelName = "Expert ";					
			}
        
			// Buttons are found by the names stageBtn_1 through stageBtn_100. An unlocked button
			// gets the tier's texture and an enabled collider; a locked one gets stageBtnTex[3]
			// and no collider. For example, a saved stage of 12 unlocks buttons 1 to 12.
			for(int i = 1; i<101; i++)
			{
					obj = GameObject.Find("stageBtn_"+i.ToString());
					
					if(i+rangeNum<=stage)
					{
							// The tier is chosen by comparing the shared label string, so these
							// literals must match the ones assigned above, trailing space
							// included.
							if(levelManager.stageLevelName == "Basic ")
							{
									obj.renderer.material.mainTexture = stageBtnTex[0];
							}else if(levelManager.stageLevelName == "Advance ")
							{
									obj.renderer.material.mainTexture = stageBtnTex[1];
							}else if(levelManager.stageLevelName == "Expert ")
							{
									obj.renderer.material.mainTexture = stageBtnTex[2];
							}
							obj.GetComponent<MeshCollider>().enabled = true;
					}else
					{
							obj.renderer.material.mainTexture = stageBtnTex[3];
							obj.GetComponent<MeshCollider>().enabled = false;
					}
			}
    }
    
}
