using UnityEngine;

public class ClickAnimation : MonoBehaviour
{
	public Animator animator;
	// Use this for initialization
	
	public float speed = 0.1f;
	
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
	 
	 		if (Physics.Raycast(ray,out hit)) {
				Vector3 pos = hit.point;
				animator.Rebind();
				transform.position = new Vector3(pos.x,pos.y,20); 
			}		
		}
	}
}
