/*
 * Shows one result marker by swapping the sprite on item. SetResult maps a round result code to a
 * sprite and makes the object visible. SetDoTrang and SetDoTrangTo each choose one of two sprites
 * from a flag, and the latter uses a separate pair of sprites.
 */
using UnityEngine;
public class XocDiaItemChanLe : MonoBehaviour 
{

    public tk2dSprite item;
    // Use this for initialization
    void Start () 
    {
    }
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void SetResult(int matchResult)
    {
        // Codes 0 to 4 each have a sprite; any other code makes the object visible but keeps its
        // previous sprite.
        if(!this.gameObject.activeSelf)
            this.gameObject.SetActive(true);
        if (matchResult == 4)
        {
            item.SetSprite("chan");
        }
        else if (matchResult == 3)
        {
            item.SetSprite("3-4-le");
        }
        else if (matchResult == 2)
        {
            item.SetSprite("1-2-chan-le");
        }
        else if (matchResult == 1)
        {
            item.SetSprite("3-4-chan");
        }
        else if (matchResult == 0)
        {
            item.SetSprite("le");
        }
    }

    public void SetDoTrang(bool isDo)//giá trị mặc định cảu nó
    {
        if (isDo)
        {
            item.SetSprite("chan");
        }
        else
        {
            item.SetSprite("le");
        }
    }

    public void SetDoTrangTo(bool isDo)//giá trị mặc định cảu nó
    {
        if (isDo)
        {
            item.SetSprite("ket-qua-chan");
        }
        else
        {
            item.SetSprite("ket-qua-le");
        }
    }
}
