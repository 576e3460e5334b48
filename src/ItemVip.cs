/*
 * Holds an id and shows or hides the active sprite's GameObject through setItemVipActive.
 */
using UnityEngine;

public class ItemVip : MonoBehaviour
{
    public int id;

    public tk2dSprite active;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void setItemVipActive(bool isActive)
    {
        active.gameObject.SetActive(isActive);
    }
}
