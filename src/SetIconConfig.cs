using UnityEngine;

public class SetIconConfig : MonoBehaviour
{
	public void ReSet ()
	{
	}
}
