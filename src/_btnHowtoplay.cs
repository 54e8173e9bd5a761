/*
 * Button that shrinks to 95% while pressed; on release it restores its size, plays its sound and
 * shows or hides the how-to-play panel depending on type.
 */
using UnityEngine;
using System.Collections;

public class _btnHowtoplay : MonoBehaviour {

    public int type;
    public GameObject howtoplayObj;

    private Vector3 defScale;
	
	void Start () {
	    defScale = transform.localScale;	
	}
	
	void OnMouseDown()
	{
	    transform.localScale = defScale*0.95f;
	}

    void OnMouseUp()
    {
        StartCoroutine(delayEx());
        transform.localScale = defScale;
        audio.Play();	
    }

    IEnumerator delayEx()
    {
        // Type 1 opens the panel after 0.1 seconds, type 2 closes it at once, and any other value
        // does nothing.
        if (type == 1)
        {
            yield return new WaitForSeconds(0.1f);
            howtoplayObj.SetActive(true);
        }
        else if (type == 2)
        {
            howtoplayObj.SetActive(false);
        }
    }
	
}
