/*
 * Stage button: click shrinks it and plays its sound, then restores its size after 0.1 seconds.
 * After another 0.1 seconds it loads stageNum through levelManager and deactivates its grandparent
 * object.
 */
using UnityEngine;
using System.Collections;

public class _btnStageSelect : MonoBehaviour {

		public int stageNum;
	
  	private GameObject levelManagerObj;
  	
  	private Vector3 defScale;


	void Start () 
	{
			levelManagerObj = GameObject.Find("LevelManager");
			defScale = transform.localScale;	
	}
  
	public void click () 
	{
	  	transform.localScale = defScale*0.9f;
	  	StartCoroutine(delayEx());
	  	audio.Play();
	  	
	}
	
	IEnumerator delayEx () 
	{
	  	yield return new WaitForSeconds(0.1f);
	  	transform.localScale = defScale;
	  	yield return new WaitForSeconds(0.1f);
	  	
			// levelNum is set before loadLevel so that nextLv later counts on from this stage.
			levelManagerObj.GetComponent<levelManager>().levelNum = stageNum;
			levelManagerObj.GetComponent<levelManager>().loadLevel (stageNum);
			transform.parent.gameObject.transform.parent.gameObject.SetActive(false);
	  	
	}
	
}
