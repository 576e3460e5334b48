using UnityEngine;

public class ItemGuide : MonoBehaviour
{
	public void SetGuide (int index, string guide)
	{
	}
}
