/*
 * Holds a text mesh reference and a setTrigger method with an empty body.
 */
using UnityEngine;

public class TriggerAnnounecement : MonoBehaviour {
	public tk2dTextMesh  txtAnnounecement;
	
	void Start () {
	
	}
	
	
	void Update () {
	
	}
	
	public void setTrigger(int value){
	}
}
