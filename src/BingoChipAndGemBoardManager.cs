/*
 * Tracks a chip or gem balance while the player picks bingo cells. regisCell moves one cost from
 * available to spent when affordable, unRegisCell moves it back, and apply writes the cost,
 * available and spent amounts to the text meshes. Both setup overloads reread the balance from
 * Config.balance; the bool overload can zero the spent amount, and the other rebuilds it by
 * charging each item that is selected but not yet registered.
 */
using UnityEngine;

public class BingoChipAndGemBoardManager : MonoBehaviour
{

    public tk2dTextMesh costT;
    public tk2dTextMesh moneyAvaiableT;
    public tk2dTextMesh moneySpendT;
    public bool useGem = false;
    public int cost;
    public long moneyAvaiable;
    public long moneySpend;
    public BingoBoardMainScript mainScript;
    public GameObject gemIcon;
    public GameObject chipIcon;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void reset()
    {
        setup(useGem, cost, true);
    }

    /// <summary>
    /// With a balance of 1000 and a cost of 300, three picks leave 100 available and 900 spent; a
    /// fourth shows the not-enough notice and changes nothing.
    /// </summary>
    public void regisCell()
    {
        if (moneyAvaiable >= cost)
        {
            moneyAvaiable -= cost;
            moneySpend += cost;
            apply();
        }
        else
        {
            if (useGem)
            {
                ThongBao.Instance.ShowInfoNotEnoughGem();
            }
            else
            {
                ThongBao.Instance.ShowInfoNotEnoughGold();
            }
        }
    }

    /// <summary>
    /// No check is made: each call refunds one cost.
    /// </summary>
    public void unRegisCell()
    {
        moneyAvaiable += cost;
        moneySpend -= cost;
        apply();
    }

    public void setup(bool useGem, int cost, bool resetMoneySpend)
    {
        this.useGem = useGem;
        this.cost = cost;
        if (useGem)
        {
            gemIcon.gameObject.SetActive(true);
            chipIcon.gameObject.SetActive(false);
            moneyAvaiable = Config.balance.gem;
        }
        else
        {
            gemIcon.gameObject.SetActive(false);
            chipIcon.gameObject.SetActive(true);
            moneyAvaiable = Config.balance.gold;
        }
        if (resetMoneySpend)
        {
            moneySpend = 0;
        }
        apply();
    }

    public void setup(bool useGem, int cost, BingoBoardMainScript mainScript)
    {
        this.useGem = useGem;
        this.cost = cost;
        if (useGem)
        {
            gemIcon.gameObject.SetActive(true);
            chipIcon.gameObject.SetActive(false);
            moneyAvaiable = Config.balance.gem;
        }
        else
        {
            gemIcon.gameObject.SetActive(false);
            chipIcon.gameObject.SetActive(true);
            moneyAvaiable = Config.balance.gold;
        }
        // Spent restarts at zero and is rebuilt by regisCell, which also lowers the freshly read
        // balance.
        moneySpend = 0;
        for (int i = 0; i < mainScript.listBingoBoardItem.Count; i++)
        {
            if (!mainScript.listBingoBoardItem[i].hadRegis && mainScript.listBingoBoardItem[i].cellSelected)
            {
                regisCell();
            }
        }
        apply();
    }

    public void apply()
    {
        costT.text = Config.ConvertAmountToShortText(cost) + string.Empty;
        if (useGem)
        {
            // Gem amounts use a light cyan text color, gold amounts white.
            moneyAvaiableT.color = new Color(0.55f, 0.95f, 0.97f, 1f);
            moneyAvaiableT.text = LanguageManager.GetText("bingo04") + Config.ConvertAmountToShortText(moneyAvaiable) + string.Empty;
        }
        else
        {
            moneyAvaiableT.color = Color.white;
            moneyAvaiableT.text = LanguageManager.GetText("bingo05") + Config.ConvertAmountToShortText(moneyAvaiable) + string.Empty;
        }
        moneySpendT.text = Config.ConvertAmountToShortText(moneySpend) + ")";
    }
}
