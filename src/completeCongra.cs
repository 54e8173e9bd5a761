/*
 * On every enable it spawns the effect prefab; when allcompleteNum is 1 and the level is 100, it
 * also shows the all-complete object.
 */
using UnityEngine;

public class completeCongra : MonoBehaviour {
	public int allcompleteNum;
	public GameObject effectObj;
	public GameObject allcompleteObj;
		
		public GameObject levelManagerObj;

	void OnEnable () {

			if(allcompleteNum == 1)
			{
					
					if(levelManagerObj.GetComponent<levelManager>().levelNum == 100)
					{
						allcompleteObj.SetActive(true);
					}
					
			}

			
			Instantiate(effectObj);
	}
}
