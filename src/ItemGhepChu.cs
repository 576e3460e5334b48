/*
 * One letter tile. SetInit shows the text unmatched, and SetGhepChu toggles the done marker and
 * turns the text white or grey.
 */
using UnityEngine;

public class ItemGhepChu : MonoBehaviour
{
	public tk2dTextMesh txtChu;
	public GameObject daGhep;

	public void SetInit (string text)
	{
		txtChu.text = text;
		SetGhepChu (false);
	}

	public void SetGhepChu (bool isGhep)
	{
		daGhep.SetActive (isGhep);
		txtChu.color = isGhep ? Color.white : new Color (0.5f, 0.5f, 0.5f, 1f);
	}
}
