using UnityEngine;
using tofu.god.model;

public class MatchLogItem : MonoBehaviour {
	public tk2dSlicedSprite bg;
	public tk2dTextMesh stt;
	public tk2dTextMesh time;
	public tk2dTextMesh log;

	// Use this for initialization
	void  Start (){

	}
	
	// Update is called once per frame
	void  Update (){
	
	}

	public void setMatchLog(MatchLog matchLog, int index){
		bg.gameObject.SetActive(index%2==1);
		time.text = matchLog.timeLog;
		log.text = matchLog.gameLog;
		stt.text = (index+1) + string.Empty;
	}
}
