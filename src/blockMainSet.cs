/*
 * Drop logic for a draggable piece made of child cells. On release the piece drops to y 0. After
 * 0.04 seconds it either snaps back to its start and clears its cells, or stays where it is, and
 * then reports to the parent blockMainChk. Entering a bgBlock trigger runs stateAnaly, which sets
 * posSet and snaps the piece onto that cell when every child cell reports a hit.
 */
using UnityEngine;
using System.Collections;

public class blockMainSet : MonoBehaviour {

	public GameObject effectObj;
	public GameObject[] childeObjs;
	
	private GameObject targObj;
	private Vector3 defPos;
	public bool posSet;
	private int mainState;
	private bool state;
	/// <summary>
	/// state marks that the start position has been recorded, so OnEnable can restore it when the
	/// object is enabled again.
	/// </summary>
	void Start () {
			if(!state)
			{
				defPos = transform.position;
			}
			
			state = true;
	}
	
	void OnEnable () {
		mainState = 0;
		
		if(state)
		{
			transform.position = defPos;	
		}
	}
	
	void OnMouseUp () {
		posSet = false;
		mainState = 0;
		// y 0 is the height blockMainChk counts as placed (below 0.1); delaySet reads posSet 0.04
		// seconds later.
		transform.position = new Vector3(transform.position.x, 0, transform.position.z);
		StartCoroutine(delaySet());
	}
	

		void OnTriggerEnter(Collider other) 
		{
				if(other.gameObject.tag == "bgBlock")
				{
						targObj = other.gameObject;
						StartCoroutine(stateAnaly());
				}
		}	
	
	IEnumerator stateAnaly()
	{
			yield return new WaitForSeconds(0.001f );
			
			// A false child resets the count, so with children true, true, false the loop ends at
			// 0 and the piece is not set.
			for(int i=0; i<childeObjs.Length; i++)
			{
					if(childeObjs[i].GetComponent<blockState>().state)
					{
						mainState++;
					}else
					{
						mainState = 0;
					}

			}
			
			if(mainState == childeObjs.Length)
			{
				// The piece snaps onto the bgBlock it last entered and spawns the effect there.
				transform.position = targObj.transform.position;
				Instantiate(effectObj,targObj.transform.position,Quaternion.Euler(90,0,0));
				audio.Play();
				
				posSet = true;	
				
			}else
			{
				posSet = false;	
			}
	}

	IEnumerator delaySet()
	{
			yield return new WaitForSeconds (0.04f);
			
			if(!posSet)
			{
					transform.position = defPos;
					for(int i=0; i<childeObjs.Length; i++)
					{
							childeObjs[i].GetComponent<blockState>().state = false;
					}
				transform.parent.GetComponent<blockMainChk>().mainChk(0);
			}else
			{
				transform.parent.GetComponent<blockMainChk>().mainChk(1);			
			}
			
	}
	
}
