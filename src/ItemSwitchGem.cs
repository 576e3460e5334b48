/*
 * Displays one gold-for-gem exchange offer and sends the exchange request when it is touched.
 * setConfigGoldPrice stores the offer and fills the texts and sprite. It must run before
 * touchBuyGem, which reads the stored offer. touchBuyGem checks the player's gem balance, then
 * either shows the lock overlay and sends the request or shows a not-enough-gem notice.
 */
using UnityEngine;
using tofu.god.model;

public class CategoryItem
{
    public const int CATEGORY_SMS = 1;
    public const int CATEGORY_SMSPLUS = 2;
    public const int CATEGORY_CARD = 3;
    public const int CATEGORY_BANK = 4;
    public const int CATEGORY_IAP = 5;
    public const int CATEGORY_ITEM = 6;
    public const int CATEGORY_GOLD = 7;
}

public class ItemSwitchGem : MonoBehaviour
{

    public tk2dTextMesh txtGold;
    public tk2dTextMesh txtGem;
    public tk2dTextMesh txtDisCount;
    public tk2dTextMesh txtVipDisCount;
    public tk2dSprite gem;
    ConfigGoldPrice itemGoldPrice;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setConfigGoldPrice(ConfigGoldPrice _itemGoldPrice)
    {
        itemGoldPrice = _itemGoldPrice;

        setContent(itemGoldPrice.gold, itemGoldPrice.gem, itemGoldPrice.discount);

        // Only types 1 to 7 change the sprite; any other type keeps whatever sprite the object
        // already shows.
        if (itemGoldPrice.type >= CategoryItem.CATEGORY_SMS && itemGoldPrice.type <= CategoryItem.CATEGORY_GOLD)
        {
            setGem(itemGoldPrice.type);
        }
        if (Config.user.vip <= 0)
        {
            txtVipDisCount.gameObject.SetActive(false);
        } else
        {
            txtVipDisCount.gameObject.SetActive(true);
            // vipDis is a fraction, and the cast truncates, so 0.15 becomes 15 and shows "+15%",
            // while 0.157 also shows "+15%".
            int vip = (int)(itemGoldPrice.vipDis * 100);
            txtVipDisCount.text = "+" + vip + "%";
        }
    }
    public void setContent(long _gold, int _gem, int _discount)
    {
        txtGold.text = string.Empty + _gold;
        txtDisCount.text = "+" + _discount + "%";
        txtGem.text = string.Empty + _gem + " GEM";
    }

    public void setGem(int typeGem)
    {
        // The sprite name is the type followed by "g", so type 3 selects "3g".
        gem.SetSprite(typeGem + "g");
    }

    public void touchBuyGem()
    {
        Debug.Log("touchChangeGem:" + itemGoldPrice.id);
        if ( Config.balance.gem >= itemGoldPrice.gem)
        {
            LockScene.Instance.gameObject.SetActive (true);
            ClientRequest.sendMoneyExChange(itemGoldPrice.id );
        } else
        {
            ThongBao.Instance.ShowInfoNotEnoughGem ();
        }
    }
}
