using UnityEngine;

public class SetupHotline : MonoBehaviour {

	public tk2dSlicedSprite line;

	// Use this for initialization
	void Start () {
		tk2dTextMesh txtHotline = gameObject.GetComponent<tk2dTextMesh>();
		txtHotline.text = Config.hotline;
		line.dimensions = new Vector2 (Config.GetWidthString (txtHotline.text, txtHotline), 2f);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
