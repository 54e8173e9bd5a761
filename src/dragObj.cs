/*
 * OnMouseDown runs as a coroutine that keeps the grab offset and the object's screen depth. Each
 * frame it moves the object on the x-z plane at height 1 until the left button is released.
 */
using UnityEngine;
using System.Collections;

public class dragObj : MonoBehaviour {

	IEnumerator OnMouseDown(){
		Vector3 scrSpace = Camera.main.WorldToScreenPoint(transform.position);
		Vector3 offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, scrSpace.z));
		while(Input.GetMouseButton(0))
		{
					Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scrSpace.z);
					Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;
					transform.position = new Vector3(curPosition.x, 1, curPosition.z);
					yield return null;
		}
			
	}

	
}
