/*
 * Copies the mesh of BgObject onto objects found by the name ObjectName followed by an index from
 * 1 up to swapObjectNum minus 1; with the defaults these are line1 and line2.
 */
using UnityEngine;

public class MeshChange : MonoBehaviour
{
		public GameObject BgObject;
		public string ObjectName = "line";
		public int swapObjectNum = 3;
		
		private Mesh BgMesh;
		private Mesh[] swapMesh;
		
		void Start () 
		{				
				BgMesh = BgObject.GetComponent<MeshFilter>().mesh;			
				GameObject[] objs = new GameObject[swapObjectNum];				
				
				for(int i=1; i< swapObjectNum; i++)
				{
						objs[i] = GameObject.Find(ObjectName+i);
				}
				
				for(int j=1; j<objs.Length; j++)
				{
						objs[j].GetComponent<MeshFilter>().mesh = BgMesh;
				}
		}
		
}
