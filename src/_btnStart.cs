/*
 * Start button: on release it marks a non-menu state and restores its size, then after 0.2 seconds
 * shows the stage set and slides the main menu away. OnMouseUp is public because
 * levelManager.stageSelect calls it directly.
 */
using UnityEngine;
using System.Collections;

public class _btnStart : MonoBehaviour
{
		public GameObject levelManagerObj;
		public GameObject stageSetObj;
	
		private Vector3 defScale;
    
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
		
		IEnumerator delayEx () {
				yield return new WaitForSeconds(0.2f);
				
				//SetMene
				stageSetObj.SetActive(true);
				//Back to Game
				levelManagerObj.GetComponent<levelManager>().menuHide();
				
		}
	
}
