/*
 * Board checker for a puzzle stage. On enable it re-enables the colliders of every bgBlock-tagged
 * cell after a short delay. mainChk opens the stage menu once enough of levelblocks rest below
 * height 0.1.
 */
using UnityEngine;
using System.Collections;

public class blockMainChk : MonoBehaviour {
		
		public GameObject stageMenuObj;
	
		public GameObject[] levelblocks;
		
		private int stateNum;
		private GameObject Obj;

	void OnEnable () {
		StartCoroutine("colliderOn");
	}
	
	IEnumerator colliderOn()
	{
			yield return new WaitForSeconds (0.005f );
			
				GameObject[] blockBGs = GameObject.FindGameObjectsWithTag("bgBlock");
				
				foreach (GameObject Obj in blockBGs)
				{
						Obj.GetComponent<BoxCollider>().enabled = true;			
				}		
		
	}

	public void mainChk (int num) {
			for(int i=0; i<levelblocks.Length;i++)
			{
					// A block counts as placed when it lies below y 0.1; a raised block resets the
					// running count to 0.
					if(levelblocks[i].transform.position.y < 0.1f)
					{
							stateNum++;
					}else
					{
							stateNum = 0;
					}
			}	
		print(levelblocks.Length+", "+stateNum);
		
		if(levelblocks.Length <= stateNum)
		{
				stageMenuObj.SetActive(true);
		}
	}

}
