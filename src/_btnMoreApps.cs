/*
 * Button that shrinks to 95% and asks the ad manager for an interstitial as soon as it is pressed,
 * then restores its size and plays its sound on release.
 */
using UnityEngine;
using System.Collections;

public class _btnMoreApps : MonoBehaviour {
	
	public GameObject moreAppsObj;
	
	private Vector3 defScale;
	
	void Start () {
	    defScale = transform.localScale;	
	}
	
	void OnMouseDown()
	{
	    transform.localScale = defScale*0.95f;
	    // This only requests the interstitial; admobMenu shows it when the loaded event arrives.
	    moreAppsObj.GetComponent<admobMenu>().InterstitialShow();

	}
	


    void OnMouseUp()
    {
        StartCoroutine(delayEx());
        transform.localScale = defScale;
        audio.Play();	
    }

    IEnumerator delayEx()
    {

				yield return new WaitForSeconds(0.5f); 
    }
	
}
