/*
 * In-game menu button. On release it marks a non-menu state, and after 0.1 seconds it runs the
 * levelManager action chosen by menuNum. It then hides its parent menu while nowStage is below 2.
 */
using UnityEngine;
using System.Collections;

public class _btnStageMenus : MonoBehaviour {
	
		public int menuNum;
		private Vector3 defScale;
		private GameObject levelManagerObj;

	void Start () {
	    defScale = transform.localScale;	
   		levelManagerObj = GameObject.Find("LevelManager");
	}
	
	void OnMouseDown()
	{
	    transform.localScale = defScale*0.9f;
	}

    void OnMouseUp()
    {
				levelManager.stateBool = true;
        transform.localScale = defScale;
        StartCoroutine(delayEx());			
        audio.Play();
    }
    
    IEnumerator delayEx()
    {
        yield return new WaitForSeconds(0.1f);
        
        // 1 returns to the main menu, 2 returns and then reopens stage select, and 4 advances to
        // the next level; other values only run the hide check.
        if(menuNum==1)
        {
        	levelManagerObj.GetComponent<levelManager>().reset();
        }else if(menuNum==2)
        {
					levelManagerObj.GetComponent<levelManager>().reset();
					levelManagerObj.GetComponent<levelManager>().stageSelect();

            
        }else if(menuNum==4)
        {
					levelManagerObj.GetComponent<levelManager>().nextLv();
        }
        
        if(levelManagerObj.GetComponent<levelManager>().nowStage<2)
        {
	        transform.parent.gameObject.SetActive(false);
        }

    }
	
}
