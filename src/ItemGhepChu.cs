using UnityEngine;

public class ItemGhepChu : MonoBehaviour
{
	public void SetInit (string text)
	{
	}

	public void SetGhepChu (bool isGhep)
	{
	}
}
