/*
 * Fills one list row from a BossXoSo record and forwards taps on the row to the XoSoPopup
 * singleton. TouchItem sends whatever SetBossXoSo last stored, so the row must be filled first.
 */
using UnityEngine;
using tofu.god.model;
using tofu.god.service.common;

public class ItemXoSoNhaCai : MonoBehaviour
{
    public tk2dTextMesh txtName, txtQuy, txtGioiHan, txtPlayers;
    [HideInInspector]
    public BossXoSo bossXoSo;
    public GameObject bg;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetBossXoSo(int index, BossXoSo _bossXoSo)
    {
        bossXoSo = _bossXoSo;


        // Even indexes show the background and odd ones hide it, striping the list.
        if (index % 2 == 0)
        {
            bg.gameObject.SetActive(true);
        }
        else
        {
            bg.gameObject.SetActive(false);
        }
        // The limit column joins the formatted minbet and maxbet with ' - ' between them.
        SetText(string.Empty + bossXoSo.username, string.Empty + Config.FormatGold(bossXoSo.amount), 
            Config.FormatGold(bossXoSo.minbet) + " - " + Config.FormatGold(bossXoSo.maxbet), string.Empty + bossXoSo.acc);
    }

    public void SetText(string name, string quy, string gioihan, string player)
    {
		txtName.text = string.Empty + name;
		txtQuy.text = string.Empty + quy;
		txtGioiHan.text = string.Empty +  gioihan;
        // A localized suffix is appended after the acc count.
        txtPlayers.text = string.Empty + player + LanguageManager.GetText ("xoso07");
    }

    public void TouchItem()
    {
        XoSoPopup.Instance.TouchItemXoSoNhaCai(bossXoSo);
    }
}
