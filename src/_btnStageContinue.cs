/*
 * Continue button that resumes the first tier whose saved progress is below 100. On release it
 * marks a non-menu state. After 0.1 seconds it hides the main menu, shows the play menu and picks
 * that tier, writing its number to stageLevel. It then loads that tier's saved level through
 * levelManager.
 */
using UnityEngine;
using System.Collections;

public class _btnStageContinue : MonoBehaviour
{

		public GameObject levelManagerObj;
		public GameObject menuPlayObj;
	
		private Vector3 defScale;
		private int stageNum;
    

		void Start () 
		{
				defScale = transform.localScale;	
		}
    
		void OnMouseDown () 
		{
				transform.localScale = defScale * 0.95f;
		}

		public void OnMouseUp () 
		{
				levelManager.stateBool = true;
				transform.localScale = defScale;
				StartCoroutine(delayEx());
				audio.Play();	
		}

		IEnumerator delayEx () 
		{
				yield return new WaitForSeconds(0.1f);
				levelManagerObj.GetComponent<levelManager>().menuHide();
				
				menuPlayObj.SetActive(true);
				
				// Tiers are tried in the order Basic, Advance, Expert; for example, saved values
				// 100, 37 and 1 pick stage 37 with stageLevel 2.
				if(PlayerPrefs.GetInt("stage") < 100)
				{
						stageNum = PlayerPrefs.GetInt("stage");
						PlayerPrefs.SetInt("stageLevel",1);
				}else if(PlayerPrefs.GetInt("stageB") < 100)
				{
						stageNum = PlayerPrefs.GetInt("stageB");
						PlayerPrefs.SetInt("stageLevel",2);
				}else if(PlayerPrefs.GetInt("stageC") < 100)
				{
						stageNum = PlayerPrefs.GetInt("stageC");
						PlayerPrefs.SetInt("stageLevel",3);
				}
				
				// continuePlay reads the stageLevel just written, so it sets the tier name that
				// loadLevel puts in the caption.
				levelManagerObj.GetComponent<levelManager>().continuePlay();		
				
				levelManagerObj.GetComponent<levelManager>().levelNum = stageNum;
				levelManagerObj.GetComponent<levelManager>().loadLevel (stageNum);
		}
	
}
