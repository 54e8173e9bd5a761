/*
 * Spawns a grid of stage buttons under this object, four per row, and unlocks only those numbered
 * up to the stage saved in PlayerPrefs.
 */
using UnityEngine;

public class stageSet : MonoBehaviour {
	public int stageNumTotal;
	public GameObject stageNumObj;
	public TextMesh stageNumTxt;
	public Texture[] stageBtnTex;
	int stage;
	int intNum=1;
	float xpos=-0.8f;
	float ypos=1.13f;

	void Start(){
		stage=PlayerPrefs.GetInt("stage");

		stageNumTxt.text="1";
		// The row count uses integer division, so a total of 10 makes 2 rows and 8 buttons.
		for (int x=0;x<stageNumTotal/4;x++){
			ypos=ypos-0.55f;
			xpos=-0.95f;
			for (int y=0;y<4;y++){
				GameObject stageObj=(GameObject)Instantiate(stageNumObj,new Vector3(xpos+5f,0f,ypos),Quaternion.Euler(270f,180f,0f));
				if (intNum<=stage){
					stageObj.renderer.material.mainTexture=stageBtnTex[0];
				}else{
					// Locked buttons lose their collider, so raycasts and mouse clicks pass them
					// by.
					stageObj.GetComponent<MeshCollider>().enabled=false;
				}

				stageObj.GetComponent<_btnStageSelect>().stageNum=intNum;
				stageObj.transform.parent=gameObject.transform;
				stageObj.transform.name="stageBtn_"+intNum;
				intNum++;
				stageNumTxt.text=intNum.ToString();
				xpos=xpos+0.65f;
			}
		}
	}
}
