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
            StartCoroutine(loopStart()); 
            
            state = true;
        }else
        {
            state = false;
            
        }
    }
    
    IEnumerator loopStart()
    {
        yield return new WaitForSeconds (0.05f);
        StartCoroutine(loopState()); 
    }

    IEnumerator loopState()
    {
        if(transform.position == gameObjTrans)
        {
            yield return new WaitForSeconds (0.1f);
            StartCoroutine(loopState()); 
        }else
        {
            gameObj.gameObject.GetComponent<BoxCollider>().enabled = true;
            state = false;
        }
    }


}
