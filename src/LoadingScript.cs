/*
 * Sweeps an energy bar back and forth, repositioned every frame to the left of a label. Enabling
 * starts a repeating step every 0.01 s and disabling stops it, and both reset the bar to zero.
 */
using UnityEngine;

public class LoadingScript : MonoBehaviour {
	public EnergyBar startAutoBar;
	public int indexLoading;
	public tk2dTextMesh label;
	// Use this for initialization
	void Start () {
		startAutoBar.ValueF = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(label != null){
			// Shifts left 7.5 units per character plus 25, so a 10-character label puts the bar
			// 100 units left of it.
			transform.position = new Vector3(label.transform.position.x - 25f - label.text.Length*7.5f, label.transform.position.y , transform.position.z);
		}
	}
	private void OnDisable(){
		startAutoBar.ValueF = 0;
		indexLoading = 0;
		CancelInvoke("updateLoading");
	}
	private void OnEnable()
	{
		startAutoBar.ValueF = 0;
		indexLoading = 0;
		InvokeRepeating("updateLoading",0.01f,0.01f);
	}
	bool isRight = true;
	public void updateLoading()
	{
		// Counts up to 101 and mirrors the bar on y, then counts down to -1 and flips it back. The
		// bar value runs from -0.01 to 1.01.
		if(isRight)
		{
			indexLoading++;
			if(indexLoading == 101)
			{
				isRight = false;
				gameObject.transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
			}
		}else
		{
			indexLoading--;
			if(indexLoading == -1)
			{
				isRight = true;
				gameObject.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
			}
		}
		startAutoBar.ValueF = (float)(indexLoading)/(float)(100);
	}
}
