using UnityEngine;

public class AutoRotate : MonoBehaviour
{
	private Vector3 vt;
	private float speed;
	// Use this for initialization
	void Start ()
	{
		vt = new Vector3 (Random.Range (-1f, 1f), Random.Range (-1f, 1f), Random.Range (-1f, 1f));
		speed = Random.Range (500, 1100);
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.Rotate (vt, speed * Time.deltaTime);
	}
}
