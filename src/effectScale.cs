/*
 * Grows the object over ten steps of 0.01 seconds, adding i/30 per step (1.5 in total on x and y),
 * then destroys it.
 */
using UnityEngine;
using System.Collections;

public class effectScale : MonoBehaviour {

	void Start () {
	    StartCoroutine(scaleAni());	
	}
	
	IEnumerator scaleAni()
	{
			for(int i=0; i<10; i++)
			{
				transform.localScale = new Vector3(transform.localScale.x+i/30f, transform.localScale.y+i/30f,1);
				yield return new WaitForSeconds (0.01f );
			}
			
			Destroy(gameObject);
	}
}
