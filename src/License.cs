/*
 * After a three-second wait, moves the object along z in 15 steps of 0.01, one every 0.05 seconds,
 * ending 0.14 above its start.
 */
using UnityEngine;
using System.Collections;

public class License : MonoBehaviour {
	
	private Vector3 defPos;

	void Start () {
		defPos = transform.position;
		StartCoroutine("disp");
	}
	
	IEnumerator disp()
	{
		yield return new WaitForSeconds(3);
		for(int i=0; i<15; i++)
		{
			transform.position = new Vector3(defPos.x,defPos.y,defPos.z+(i/100f));
			yield return new WaitForSeconds(0.05f);
		}
	}

}
