/*
 * One cell of a piece. Touching a bgBlock marks the cell as placed and disables that block's
 * collider so no other cell can claim it. After 0.05 seconds a loop checks every 0.1 seconds; once
 * the cell has moved from where it touched, it re-enables the collider and clears state.
 */
using UnityEngine;
using System.Collections;

public class blockState : MonoBehaviour {

    public bool state;
    private Vector3 gameObjTrans;
    private GameObject gameObj;

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "bgBlock")
        {
            other.gameObject.GetComponent<BoxCollider>().enabled = false;
            gameObjTrans = transform.position;
            gameObj = other.gameObject;
            StartCoroutine(loopStart(gameObj)); 
            
            state = true;
        }else
        {
            // Any other trigger clears the flag, so a cell overlapping a non-board collider reads
            // as unplaced.
            state = false;
            
        }
    }
    
    IEnumerator loopStart(GameObject bgObj)
    {
        yield return new WaitForSeconds (0.05f);
        StartCoroutine(loopState(bgObj)); 
    }

    IEnumerator loopState(GameObject bgObj)
    {
        if(transform.position == gameObjTrans)
        {
            yield return new WaitForSeconds (0.1f);
            StartCoroutine(loopState(bgObj)); 
        }else
        {
            bgObj.GetComponent<BoxCollider>().enabled = true;
            state = false;
        }
    }


}
