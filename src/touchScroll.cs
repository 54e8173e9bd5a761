/*
 * Lets the user drag this object along one axis with the mouse while a second object eases after
 * it, and a raycast each frame remembers what is under the pointer. A release that barely moved
 * counts as a click on that object's stage button. Otherwise the position is pulled back into
 * range.
 */
using UnityEngine;
using System.Collections;

public class touchScroll : MonoBehaviour {
	public Camera stageCam;
	public GameObject targetMoveObj;
	Vector3 defPos;
	/// <summary>
	/// Starts false, so the follower stays put until the first press.
	/// </summary>
	bool state=false;
	Vector3 tarPos;
	RaycastHit hit;
	GameObject bufferObj;
	Vector3 nowPos;
	bool nowClickState=false;
	public static bool stageLoad = true;

	void Start(){
		defPos=transform.position;
		tarPos=new Vector3(5f,0f,0f);
	}

	public void reset(){
		transform.position=new Vector3(5f,0f,0f);
		targetMoveObj.transform.position=new Vector3(5f,0f,0f);
	}

	IEnumerator OnMouseDown() {
		nowPos=transform.position;
		state=true;
		Vector3 scrSpace=Camera.main.WorldToScreenPoint(transform.position);
		// The offset keeps the grab point under the pointer; only screen y changes, so the drag
		// moves along one world axis.
		Vector3 offset=transform.position-Camera.main.ScreenToWorldPoint(new Vector3(scrSpace.x,Input.mousePosition.y,scrSpace.z));
		while (Input.GetMouseButton(0) && stageLoad) {
			Vector3 curScreenSpace=new Vector3(scrSpace.x,Input.mousePosition.y,scrSpace.z);
			Vector3 curPosition=Camera.main.ScreenToWorldPoint(curScreenSpace)+offset;
			transform.position=curPosition;
			yield return null;
		}
	}

	void OnMouseUp(){

		// A move of less than 0.06 in z between press and release is a tap, not a scroll.
		if (Mathf.Abs(transform.position.z-nowPos.z)<0.06f){
			StartCoroutine(delayClick());

		}
		// Below 0 snaps back to the start and above 9.9 clamps to 9.9; z between 9 and 9.9 is left
		// as is.
		if (transform.position.z<0f){
			transform.position=defPos;
		}else if(transform.position.z<9f){
			transform.position=new Vector3(transform.position.x,0f,transform.position.z);
		}else if(transform.position.z>9.9f){
			transform.position=new Vector3(transform.position.x,0f,9.9f);
		}
	}

	IEnumerator delayClick(){
		state=false;
		targetMoveObj.transform.position=new Vector3(targetMoveObj.transform.position.x,.5f,targetMoveObj.transform.position.z);
		yield return new WaitForSeconds(.05f);
		// bufferObj holds the last object hit by the ray, if any.
		if (bufferObj != null && bufferObj.GetComponent<_btnStageSelect>()){
			bufferObj.GetComponent<_btnStageSelect>().click();
		}
		state=true;
	}

	void Update(){
		//click check
		Ray ray=stageCam.ScreenPointToRay(Input.mousePosition);
		// Only hits within 10 units are stored; a miss keeps the previous object.
		if (Physics.Raycast(ray,out hit,10f)){
			bufferObj=hit.transform.gameObject;
		}

		if (state){
			// At 60 fps the factor is about 0.17, so the follower closes roughly a sixth of the
			// gap each frame.
			targetMoveObj.transform.position=Vector3.Lerp(new Vector3(targetMoveObj.transform.position.x,0f,targetMoveObj.transform.position.z),new Vector3(targetMoveObj.transform.position.x,0f,transform.position.z),Time.deltaTime*10f);
		}
	}
}
