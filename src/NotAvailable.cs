using UnityEngine;

public class NotAvailable : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ShowNotAvailable(){
		Toat.Instance.ShowToat (LanguageManager.GetText ("NotAvailable"));
	}
}
