/*
 * Runs a VIP tier picker laid out as a carousel of four tiers over a scrollable area. Update
 * places the items from the scroll value during a swipe and snaps to the nearest tier once it
 * ends. setIndexVip then refreshes the benefit panel, the point label and the register button. The
 * screen stays behind LockScene from Start until VipRegisterPoint delivers the point costs.
 * RegisterVip sends the purchase request and VipRegiterSuccess handles the reply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VipScreen : MonoBehaviour
{
    private static VipScreen instance;
    public tk2dUIScrollableArea scrollableArea;
    public List<ItemVip> listItemVips;
    public List<GameObject> listBenefits;
    [HideInInspector]
    public int indexVip = 1;
    public int currVip;
    public GameObject btnRegister;
    /// <summary>
    /// Point costs begin at tier 2, so tier n reads index n - 2 and tier 1 has no entry.
    /// </summary>
    public List<int> listVipPoints = new List<int>();
    public tk2dTextMesh txtVipoint;
    public GameObject ObDKVip1, ObDKVip2;
    /// <summary>
    /// False after a swipe has moved the items and before the snap has run.
    /// </summary>
    public bool isSetPosition = true;

    float COUNT = 6f;
    public static VipScreen Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// A newer instance destroys the earlier one's GameObject before it takes the static slot.
    /// </summary>
    void Awake()
    {
        if (instance != null)
        {
            Destroy(instance.gameObject);
        }
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        LockScene.Instance.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (scrollableArea.isSwipeScrollingInProgress)
        {
            isSetPosition = false;
            for (int i = 0; i < listItemVips.Count; i++)
            {
                // Item i sits at x 0 and depth 0 when Value equals i/3; at Value 1/3, item 0 lands
                // at x -100, depth 10 and scale 0.9, while item 1 lands at x 0 with scale 1.
                listItemVips[i].transform.localPosition = new Vector3(100 * i - 300 * scrollableArea.Value, 0, Mathf.Abs(10f * i - 30f * scrollableArea.Value));
                listItemVips[i].transform.localScale = new Vector3(1 - 0.3f * Mathf.Abs(i / 3f - scrollableArea.Value), 1 - 0.3f * Mathf.Abs(i / 3f - scrollableArea.Value));
            }
        }
        else if(!isSetPosition)
        {
            isSetPosition = true;
            Debug.Log("GGGGGGGGGG scrollableArea :" + scrollableArea.Value);
            // Snaps to the nearest stop of 0, 1/3, 2/3 or 1 by comparing against the midpoints;
            // Value 0.4 lies between 0.167 and 0.5, so it snaps to 1/3 and tier 2.
            if(scrollableArea.Value <= 0.5f / 3f)
            {
                scrollableArea.Value = 0;
                setIndexVip(1);
            }
            else if (scrollableArea.Value > 0.5f / 3f && scrollableArea.Value <= 1.5f / 3f)
            {
                scrollableArea.Value = 1 / 3f;
                setIndexVip(2);
            }

            else if (scrollableArea.Value > 1.5f / 3f && scrollableArea.Value <= 2.5f / 3f)
            {
                scrollableArea.Value = 2 / 3f;
                setIndexVip(3);
            }

            else if (scrollableArea.Value > 2.5f / 3f)
            {
                scrollableArea.Value = 1;
                setIndexVip(4);
            }
            for (int i = 0; i < listItemVips.Count; i++)
            {
                listItemVips[i].transform.localPosition = new Vector3(100 * i - 300 * scrollableArea.Value, 0, Mathf.Abs(10f * i - 30f * scrollableArea.Value));
                listItemVips[i].transform.localScale = new Vector3(1 - 0.3f * Mathf.Abs(i / 3f - scrollableArea.Value), 1 - 0.3f * Mathf.Abs(i / 3f - scrollableArea.Value));
            }
        }

    }
    void LateUpdate()
    {
        // Pins Value to an end once the content container has moved past that edge in the
        // direction of the swipe.
        if (scrollableArea.swipeCurrVelocity < 0)
        {
            if (scrollableArea.contentContainer.transform.localPosition.x >= 0)
            {
                scrollableArea.Value = 0;
            }
        }
        if (scrollableArea.swipeCurrVelocity > 0)
        {
            if (scrollableArea.contentContainer.transform.localPosition.x <= -3835.55f)
            {
                scrollableArea.Value = 1;
            }
        }

    }

    /// <summary>
    /// Stores the tier costs, lifts the lock and shows the owned tier, or tier 1 when currVip is 0
    /// or less.
    /// </summary>
    public void VipRegisterPoint(int[] _arrVipPoints)
    {
        LockScene.Instance.gameObject.SetActive(false);
        listVipPoints.Clear();
        listVipPoints.AddRange(_arrVipPoints);
        if (currVip > 0)
        {
            
            setIndexVip(currVip);
        }
        else
        {
            setIndexVip(1);
        }
       
    }
    public void setIndexVip(int _indexVip)
    {
        indexVip = _indexVip;
        // The coroutine moves the carousel a moment later, but the benefits and labels below
        // change at once.
        StartCoroutine(ContentLength());
       
        setBenefit(indexVip);
        if(indexVip == 1)
        {
            ObDKVip1.gameObject.SetActive(true);
            ObDKVip2.gameObject.SetActive(false);
        }
        else
        {
            ObDKVip1.gameObject.SetActive(false);
            ObDKVip2.gameObject.SetActive(true);
            if (listBenefits.Count >= 3)
            {
                
      
                txtVipoint.text = string.Empty + listVipPoints[indexVip - 2];
            }
        }
        // Hides the register button for the tier that is already owned.
        if (indexVip == currVip)
        {
            btnRegister.SetActive(false);
        }
        else
        {
            btnRegister.SetActive(true);
        }
       
    }

    #region contentlength
  


    IEnumerator ContentLength()
    {

        // After 0.1 s it sets Value to the tier's stop and lays the items out with the same
        // formula that Update uses.
        yield return new WaitForSeconds(0.1f);
        if (indexVip == 1)
        {
            scrollableArea.Value = 0;
        }
        else if (indexVip == 2)
        {
            scrollableArea.Value = 1/3f;
        }
        else if (indexVip == 3)
        {
            scrollableArea.Value = 2/3f;
        }
        else if (indexVip == 4)
        {
            scrollableArea.Value = 1;
        }
        setItemVipActive(indexVip);
        for (int i = 0; i < listItemVips.Count; i++)
        {
            listItemVips[i].transform.localPosition = new Vector3(100 * i - 300 * scrollableArea.Value, 0, Mathf.Abs(10f * i - 30f * scrollableArea.Value));
            listItemVips[i].transform.localScale = new Vector3(1 - 0.3f * Mathf.Abs(i / 3f - scrollableArea.Value), 1 - 0.3f * Mathf.Abs(i / 3f - scrollableArea.Value));
        }
        yield return null;

    }
    #endregion
    /// <summary>
    /// Shows only the benefit at index indexVip - 1 and hides all the others.
    /// </summary>
    public void setBenefit(int indexVip)
    {

        for (int i = 0; i < listBenefits.Count; i++)
        {

            if (i == indexVip - 1)
            {
                listBenefits[i].gameObject.SetActive(true);
            }
            else
            {
                listBenefits[i].gameObject.SetActive(false);
            }
        }
       
    }

    /// <summary>
    /// Applies the same selection rule as setBenefit, this time to the carousel items.
    /// </summary>
    public void setItemVipActive(int indexVip)
    {
        for (int i = 0; i < listItemVips.Count; i++)
        {
            if (i == indexVip - 1)
            {
                listItemVips[i].setItemVipActive(true);
            }
            else
            {
                listItemVips[i].setItemVipActive(false);
            }
        }
    }

    /// <summary>
    /// Handles the reply to RegisterVip: the selected tier becomes the owned one, and refreshing it
    /// hides the register button.
    /// </summary>
    public void VipRegiterSuccess()
    {
        LockScene.Instance.gameObject.SetActive(false);
        ThongBao.Instance.ShowInfo(LanguageManager.GetText("payment14"));
        currVip = indexVip;
        setIndexVip(currVip);
    }
    public void Back()
    {
        LockScene.Instance.LoadLevel("ListGameScreen");
    }
    public void RegisterVip()
    {
        // Tier 1 has no cost entry, so no request is sent for it.
        if(indexVip == 1)
        {
            return;
        }
        // Sends the request only when the balance covers the cost, and keeps the lock up until the
        // reply arrives.
        if (Config.balance.vipPoint >= listVipPoints[indexVip-2])
        {
            LockScene.Instance.gameObject.SetActive(true);
            ClientRequest.sendlistVipRegister(indexVip);
        }
        
    }


    /// <summary>
    /// Reloads this same screen.
    /// </summary>
    public void DoiVip()
    {
        LockScene.Instance.LoadLevel("VipScreen");
    }
    public void NapGem()
    {
        LockScene.Instance.LoadLevel("SwitchGemScreen");
    }

   

  



}
