/*
 * Shows only the icon whose index matches the drop-down's selected mode.
 */
using UnityEngine;

public class SetIconConfig : MonoBehaviour
{
	public GameObject[] icons;
	public tk2dUIDropDownMenu mode;

	public void ReSet ()
	{
		for (int i = 0; i < icons.Length; i++) {
			icons [i].SetActive (i == mode.Index);
		}
	}
}
