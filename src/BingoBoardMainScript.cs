/*
 * Drives a bingo board screen. setup asks the server for a board's detail. receiveBingoDetail
 * builds the grid once, fills the cells with owner ids, updates the progress bar, the messages and
 * the chip-and-gem panel, and requests the owners' user info. receiveBingoUserInfoModel pairs that
 * info with cells and, through createStoreImage and createMaterial, caches one avatar material per
 * distinct URL before handing images to the cells. Cell taps edit listRegisBingoBet;
 * regisBetToServer sends it and sets lockDatCuoc, which receiveBetResult clears when the server
 * answers. receiveBingoResult plays a winning-cell announcement, then shows win or lose.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BingoBoardMainScript : MonoBehaviour
{
    public BingoMainScript mainScript;
    public BingoInfo bingoInfo;
    /// <summary>
    /// Cell indices the player has tapped but the server has not yet confirmed; regisBingoCell and
    /// unRegisBingoCell keep it free of duplicates.
    /// </summary>
    public List<int> listRegisBingoBet;
    /// <summary>
    /// One item per created cell, with list index equal to idCell; built once in receiveBingoDetail
    /// and reused for later boards, where unused items are hidden.
    /// </summary>
    public List<BingoBoardItem> listBingoBoardItem;
    /// <summary>
    /// Template cell cloned for every grid position; only its local position is read for the
    /// layout's starting values.
    /// </summary>
    public BingoBoardItem model;
    /// <summary>
    /// Clip rectangle for the progress bar; only its width changes, set to the fraction of cells
    /// taken.
    /// </summary>
    public Rect rectCellSelectedBar = new Rect(0, 0, 1, 1);
    public GameObject winMessage;
    public GameObject betMessage;
    public GameObject waitMessage;
    public GameObject loseMessage;
    public BingoChipAndGemBoardManager bingoChipAndGemBoardManager;
    public GameObject imageTheCao;
    public GameObject textKetThuc;
    public tk2dClippedSprite imageCellSelectedBar;
    public tk2dTextMesh textCellSelected;
    public Bingo bingo;
    public BingoThongBaoPopup thongbao;
    /// <summary>
    /// Set once the grid is built, so later calls to receiveBingoDetail reuse listBingoBoardItem
    /// instead of cloning again.
    /// </summary>
    public bool initBoardSuccess = false;
    public GameObject thongBaoSoTrungThuongModel;
    public Shader solidVertexColor;
    /// <summary>
    /// True from sending a bet until receiveBetResult runs; while it is set, regisBetToServer
    /// refuses to send and shows a notice.
    /// </summary>
    public bool lockDatCuoc = false;

    public tk2dSprite btnBetBg;



    // Use this for initialization
    void Start()
    {

        // The avatar material cache, keyed by URL, that createMaterial fills and LoadAvatarURL
        // reads.
        storeMaterial = new Dictionary<string, Material>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only sends the request; the board is drawn later, when the reply reaches receiveBingoDetail,
    /// which sets lastBingoInfo again.
    /// </summary>
    public void setup(BingoInfo bingoInfo)
    {
        this.bingoInfo = bingoInfo;

        Debug.Log("request bingo id: " + bingoInfo.id);

        ClientRequest.RequestBingoDetail(bingoInfo.id);

        mainScript.lastBingoInfo = bingoInfo;
    }

    /// <summary>
    /// Redraws the whole board from a server snapshot. When the snapshot carries no info, the info
    /// passed to setup is kept and only its selected count is refreshed.
    /// </summary>
    public void receiveBingoDetail(Bingo bingo)
    {
        this.bingo = bingo;
        if (bingo.info == null)
        {
            bingoInfo.cellSelected = getCountSelected(bingo.cells);
        }
        else
        {
            bingoInfo = bingo.info;
        }

        mainScript.lastBingoInfo = bingoInfo;

        // Pending taps belong to the previous snapshot, so they are dropped; the list is created
        // on the first call.
        if (listRegisBingoBet != null)
        {
            listRegisBingoBet.Clear();
        }
        else
        {
            listRegisBingoBet = new List<int>();
        }
        if (!initBoardSuccess)
        {
            listBingoBoardItem = new List<BingoBoardItem>();
            Vector3 pos = model.transform.localPosition;
            pos.z = 0;
            // Cells are laid out nine per row, 90 units apart horizontally and 93.5 vertically.
            // For i = 10: x = -490 + 1*90 = -400 and y = 233 - 93.5*1 = 139.5, which is the second
            // row, second column.
            for (int i = 0; i < bingoInfo.cellCount; i++)
            {
                pos.x = -490 + (i % 9) * 90;
                pos.y = 233f - 93.5f * (i / 9);

                GameObject newGo = (GameObject)GameObject.Instantiate(model.gameObject);
                newGo.transform.parent = this.transform;
                newGo.transform.localPosition = pos;
                newGo.transform.localScale = new Vector3(1, 1, 1);
                // The object name and idCell hold the zero-based index, while the visible label is
                // one-based.
                newGo.name = i + string.Empty;
                BingoBoardItem item = newGo.GetComponent<BingoBoardItem>();
                item.boardMainScript = this;
                item.idCell = i;
                item.idText.text = string.Empty + (i + 1);
                listBingoBoardItem.Add(item);
            }
            initBoardSuccess = true;
        }


        int indexBingoBoard;

        indexBingoBoard = 0;

        // Collects every non-zero cell value (owner id) in cell order, duplicates included;
        // receiveBingoUserInfoModel consumes the reply one entry per non-zero cell in this same
        // order.
        List<int> list = new List<int>();

        for (int i = 0; i < bingo.cells.GetLength(0); i++)
        {
            if (bingo.cells[i] != 0)
            {
                list.Add(bingo.cells[i]);
            }
        }

        if (list.Count > 0)
        {
            ClientRequest.RequestUserInfoWithParams(list.ToArray());
        }

        // indexBingoBoard carries over: the first loop fills the cellCount cells this board uses,
        // and the second hides any items left beyond them.
        for (; indexBingoBoard < bingoInfo.cellCount; indexBingoBoard++)
        {
            listBingoBoardItem[indexBingoBoard].setup(bingo.cells[indexBingoBoard], bingo.cellResult, bingo.winnerId);

        }
        for (; indexBingoBoard < listBingoBoardItem.Count; indexBingoBoard++)
        {
            listBingoBoardItem[indexBingoBoard].gameObject.SetActive(false);
        }
        bingoInfo.cellSelected = getCountSelected(bingo.cells);
        Debug.Log("bingoInfo.prize.itemId: " + bingoInfo.prize.itemId);
        Debug.Log("bingoInfo.prize.amount" + bingoInfo.prize.amount);
        Debug.Log("bingo: " + bingoInfo.cellPriceGem + " " + bingoInfo.cellPriceGold);
        imageTheCao.GetComponent<tk2dSprite>().SetSprite(PearlUtils.GetNameImageOfTheCao(bingoInfo.prize.itemId, bingoInfo.prize.amount));
        // With every cell taken, a zero winner id shows the wait message, the player's own id
        // shows win, and any other id shows lose; until then only the bet prompt shows.
        if (bingoInfo.cellSelected == bingoInfo.cellCount)
        {
            if (bingo.winnerId == 0)
            {
                waitMessage.gameObject.SetActive(true);
                winMessage.gameObject.SetActive(false);
                loseMessage.gameObject.SetActive(false);
                textKetThuc.gameObject.SetActive(false);
            }
            else if (bingo.winnerId == Config.user.id)
            {
                waitMessage.gameObject.SetActive(false);
                winMessage.gameObject.SetActive(true);
                loseMessage.gameObject.SetActive(false);
                textKetThuc.gameObject.SetActive(true);
            }
            else
            {
                waitMessage.gameObject.SetActive(false);
                winMessage.gameObject.SetActive(false);
                loseMessage.gameObject.SetActive(true);
                textKetThuc.gameObject.SetActive(true);
            }

            betMessage.gameObject.SetActive(false);
        }
        else
        {
            winMessage.gameObject.SetActive(false);
            waitMessage.gameObject.SetActive(false);
            loseMessage.gameObject.SetActive(false);
            betMessage.gameObject.SetActive(true);
            textKetThuc.gameObject.SetActive(false);
        }
        // A zero gem price means the board is paid in gold.
        if (bingoInfo.cellPriceGem == 0)
        {
            // The true argument resets the spent amount to zero.
            bingoChipAndGemBoardManager.setup(false, bingoInfo.cellPriceGold, true);
        }
        else
        {
            bingoChipAndGemBoardManager.setup(true, bingoInfo.cellPriceGem, true);
        }
        textCellSelected.text = getCountSelected(bingo.cells) + "/" + bingoInfo.cellCount;
        // For example, 27 of 81 cells taken gives a width of 0.333, and the same fraction picks
        // the bar's sprite name.
        rectCellSelectedBar.width = ((float)bingoInfo.cellSelected) / (float)bingoInfo.cellCount;
        imageCellSelectedBar.ClipRect = rectCellSelectedBar;
        imageCellSelectedBar.SetSprite(PearlUtils.getBarSelectedColorName(((float)bingoInfo.cellSelected) / (float)bingoInfo.cellCount));
        listRegisBingoBet.Clear();
    }

    #region dinh nghia ham avatarURL

    /// <summary>
    /// Builds one entry per cell: empty cells get an empty name and URL, and the k-th non-zero cell
    /// takes the k-th entry of the reply, matching the order requested in receiveBingoDetail. An
    /// empty reply leaves every cell blank.
    /// </summary>
    public void receiveBingoUserInfoModel(List<BingoUserInfoModel> listBingoUserInfoModel)
    {
        BingoUserInfoModel[] matchingUserInfoAvarUrl = new BingoUserInfoModel[bingo.cells.GetLength(0)];
        int indexListBingoUserInfoModel = 0;
        if (listBingoUserInfoModel.Count > 0)
        {
            for (int i = 0; i < bingo.cells.GetLength(0); i++)
            {
                if (bingo.cells[i] == 0)
                {

                    matchingUserInfoAvarUrl[i] = new BingoUserInfoModel(i, string.Empty, string.Empty);
                }
                else
                {

                    matchingUserInfoAvarUrl[i] = new BingoUserInfoModel(i,
                       listBingoUserInfoModel[indexListBingoUserInfoModel].username, listBingoUserInfoModel[indexListBingoUserInfoModel].avatarUrl);
                    indexListBingoUserInfoModel++;
                }

            }

        }
        else
        {
            for (int i = 0; i < matchingUserInfoAvarUrl.Length; i++)
            {
                matchingUserInfoAvarUrl[i] = new BingoUserInfoModel(i, string.Empty, string.Empty);
            }
        }
        StartCoroutine(createStoreImage(matchingUserInfoAvarUrl));
    }

    private IEnumerator createStoreImage(BingoUserInfoModel[] matchingUserInfoAvarUrl)
    {
        // Distinct non-empty avatar URLs, in first-seen order.
        List<string> dictImage = new List<string>();
        for (int i = 0; i < matchingUserInfoAvarUrl.GetLength(0); i++)
        {
            if (!(matchingUserInfoAvarUrl[i].avatarUrl.Equals(string.Empty)) && !(dictImage.Contains(matchingUserInfoAvarUrl[i].avatarUrl)))
            {
                dictImage.Add(matchingUserInfoAvarUrl[i].avatarUrl);
            }
        }
        // createMaterial raises noImageInStore for each new material and lowers noDestImageInStore
        // for a URL already cached, so the wait below ends once every URL is handled either way.
        // With three URLs of which one is cached, the target falls to 2 and the count rises to 2.
        noImageInStore = 0;
        noDestImageInStore = dictImage.Count;

        for (int i = 0; i < dictImage.Count; i++)
        {
            StartCoroutine(createMaterial(dictImage[i]));
        }

        while (noImageInStore != noDestImageInStore)
        {
            yield return null;
        }
        // Images are handed out only after every material is in storeMaterial.
        for (int i = 0; i < bingoInfo.cellCount; i++)
        { 	
            listBingoBoardItem[i].setupImage(matchingUserInfoAvarUrl[i]);
        }

    }

    #endregion

    private Dictionary<string, Material> storeMaterial;
    /// <summary>
    /// Builds and caches a material for one URL, starting from the DefaultAvatar/1 texture. An
    /// empty URL keeps that texture. A URL containing the marker tested below loads a numbered
    /// DefaultAvatar texture. Any other URL is downloaded, and the default is kept if the download
    /// reports an error.
    /// </summary>
    private IEnumerator createMaterial(string URL)
    {
        if (!storeMaterial.ContainsKey(URL))
        {
            Texture2D texture = Resources.Load("DefaultAvatar/1", typeof(Texture2D)) as Texture2D; 
            Material material = new Material(solidVertexColor);
            material.mainTexture = texture;
            if (!URL.Equals(string.Empty))
            {
                if (URL.Contains("tttp://"))
                {
                    string indexAvatar = URL.Substring(7, URL.Length - 7);
                    int iAvatar = int.Parse(indexAvatar);
                    texture = Resources.Load("DefaultAvatar/" + (iAvatar), typeof(Texture2D)) as Texture2D;
                    material.mainTexture = texture;

                }
                else
                {
                    WWW w3 = new WWW(URL);
                    yield return w3;
                    if (w3.error == null)
                    {
                        texture = w3.textureNonReadable;
                        material.mainTexture = texture;
                    }
                }
            }
            Vector2 scale = new Vector2(1f, 1f);
            material.mainTextureScale = scale;
            material.mainTextureOffset = new Vector2(0, 0);
            // Stored even when a download failed, so the URL is not fetched again and the count
            // still advances.
            storeMaterial[URL] = material;
            noImageInStore++;
        }
        else
        {
            // Already cached: the target shrinks instead of the count growing, so
            // createStoreImage's wait still ends.
            noDestImageInStore--;
        }
    }

    /// <summary>
    /// Copies a cached material onto the renderer and sets a fixed scale and rotation. On a cache
    /// miss it only starts building the material and assigns nothing, so the caller must call again
    /// later to see the avatar.
    /// </summary>
    public void LoadAvatarURL(Renderer avatar, string URL)
    {
        if (!storeMaterial.ContainsKey(URL))
        {
            StartCoroutine(createMaterial(URL));
        }
        else
        {

            // Each renderer gets its own copy, so changes to one avatar's material leave the
            // cached one and other cells untouched.
            avatar.material = new Material(storeMaterial[URL]);
            avatar.transform.localScale = new Vector3(8.5f, 1f, 8.67f);

            avatar.gameObject.transform.rotation = Quaternion.Euler(new Vector3(90, 180, 0));
        }

    }

    /// <summary>
    /// Sends a quit notice only while the board still has free cells, then opens the main popup or
    /// the history popup depending on needReturnMain, which openLichSuDatCuoc clears.
    /// </summary>
    public void backToMain()
    {
        if (bingo.info.cellSelected != bingo.info.cellCount)
        {
            ClientRequest.SendBingoQuit(bingo.info.id);
        }
        if (mainScript.needReturnMain)
        {
            mainScript.needReturnMain = true;
            mainScript.openMainPopup();
        }
        else
        {
            mainScript.needReturnMain = true;
            mainScript.openLishSuOSoPopup();
        }
    }

    public int noImageInStore;
    public int noDestImageInStore;

    /// <summary>
    /// Sends all pending cells in one request, then resets the chip panel and blocks further sends
    /// until receiveBetResult. An empty selection or an existing lock only shows a notice.
    /// </summary>
    public void regisBetToServer()
    {
        if (!lockDatCuoc)
        {

            if (listRegisBingoBet.Count != 0)
            {
                ClientRequest.SendBetBingoList(bingoInfo.id, listRegisBingoBet);

                bingoChipAndGemBoardManager.reset();

                lockDatCuoc = true;
                btnBetBg.color = Color.gray;
            }
            else
            {
                ThongBao.Instance.ShowInfo(LanguageManager.GetText("bingo02"));
            }
        }
        else
        {
            ThongBao.Instance.ShowInfo(LanguageManager.GetText("bingo03"));
        }
    }

    /// <summary>
    /// The Contains check keeps a cell from being charged twice on the chip panel.
    /// </summary>
    public void regisBingoCell(BingoBoardItem item)
    {
        if (!listRegisBingoBet.Contains(item.idCell))
        {
            listRegisBingoBet.Add(item.idCell);
            item.select();

            bingoChipAndGemBoardManager.regisCell();
        }
    }

    /// <summary>
    /// Only cells that were pending are refunded.
    /// </summary>
    public void unRegisBingoCell(BingoBoardItem item)
    {
        if (listRegisBingoBet.Contains(item.idCell))
        {
            listRegisBingoBet.Remove(item.idCell);
            item.unSelect();
            bingoChipAndGemBoardManager.unRegisCell();
        }
    }

    /// <summary>
    /// Applies a server notice that user tidFrom took the cells in arrBet: each goes into
    /// bingo.cells and leaves the pending list. While locked, the lock is released and, for this
    /// player's own bet, the result is shown with the cells still pending. When not locked, pending
    /// cells that arrBet took are reported. Afterwards the board, counts, messages and chip panel
    /// are redrawn.
    /// </summary>
    public void receiveBetResult(int[] arrBet, int tidFrom)
    {
        // Saved because the locked branch clears lockDatCuoc before the own-bet check below.
        bool wasLocked = lockDatCuoc;
        if (lockDatCuoc)
        {
            bool isTrue = false;
            List<int> listSuccess = new List<int>();
            if (listRegisBingoBet.Count > 0)
            {
                isTrue = true;
            }
            for (int i = 0; i < arrBet.GetLength(0); i++)
            {
                bingo.cells[arrBet[i]] = tidFrom;
                if (listRegisBingoBet.Contains(arrBet[i]))
                {
                    listRegisBingoBet.Remove(arrBet[i]);
                    listSuccess.Add(arrBet[i]);
                }
            }
            this.lockDatCuoc = false;
            if (tidFrom == Config.user.id)
            {
                this.thongbao.showBingoBetResult(arrBet, listRegisBingoBet.ToArray());
                this.btnBetBg.color = Color.white;

            }
        }
        else
        {
            bool isTrue = false;
            List<int> listSuccess = new List<int>();
            if (listRegisBingoBet.Count > 0)
            {
                isTrue = true;
            }
            for (int i = 0; i < arrBet.GetLength(0); i++)
            {
                bingo.cells[arrBet[i]] = tidFrom;
                if (listRegisBingoBet.Contains(arrBet[i]))
                {
                    listRegisBingoBet.Remove(arrBet[i]);
                    listSuccess.Add(arrBet[i]);
                }
            }
            if (isTrue && listSuccess.Count > 0)
            {
                this.thongbao.showBingoBetResult(null, listSuccess.ToArray());
            }
        }
        for (int i = 0; i < arrBet.GetLength(0); i++)
        {

            bingo.cells[arrBet[i]] = tidFrom;
            listRegisBingoBet.Remove(arrBet[i]);
        }
        if (tidFrom == Config.user.id && !wasLocked)
        {
            thongbao.showBingoBetResult(arrBet, listRegisBingoBet.ToArray());
            lockDatCuoc = false;
            btnBetBg.color = Color.white;

        }
        // User info is requested again for every owner, so new owners get avatars through
        // receiveBingoUserInfoModel.
        List<int> list = new List<int>();
        for (int i = 0; i < bingo.cells.GetLength(0); i++)
        {
            if (bingo.cells[i] != 0)
            {
                list.Add(bingo.cells[i]);
            }
        }

        if (list.Count > 0)
        {
            ClientRequest.RequestUserInfoWithParams(list.ToArray());
        }

        // Only the cells in arrBet are redrawn; cells still pending are then marked selected
        // again.
        for (int i = 0; i < arrBet.GetLength(0); i++)
        {
            listBingoBoardItem[arrBet[i]].setup(tidFrom, bingo.cellResult, bingo.winnerId);
        }
        if (listRegisBingoBet.Count != 0)
        {
            for (int i = 0; i < listRegisBingoBet.Count; i++)
            {
                listBingoBoardItem[listRegisBingoBet[i]].select();
            }
        }
        bingo.info.cellSelected = getCountSelected(bingo.cells);
        imageTheCao.GetComponent<tk2dSprite>().SetSprite(PearlUtils.GetNameImageOfTheCao(bingoInfo.prize.itemId, bingoInfo.prize.amount));

        // Same message choice as in receiveBingoDetail, except that the unfinished case leaves the
        // wait and lose messages as they were.
        if (bingo.info.cellSelected == bingo.info.cellCount)
        {
            if (bingo.winnerId == 0)
            {
                waitMessage.gameObject.SetActive(true);
                winMessage.gameObject.SetActive(false);
                loseMessage.gameObject.SetActive(false);
                textKetThuc.gameObject.SetActive(false);
            }
            else if (bingo.winnerId == Config.user.id)
            {
                waitMessage.gameObject.SetActive(false);
                winMessage.gameObject.SetActive(true);
                loseMessage.gameObject.SetActive(false);
                textKetThuc.gameObject.SetActive(true);
            }
            else
            {
                waitMessage.gameObject.SetActive(false);
                winMessage.gameObject.SetActive(false);
                loseMessage.gameObject.SetActive(true);
                textKetThuc.gameObject.SetActive(true);
            }

            betMessage.gameObject.SetActive(false);
        }
        else
        {
            winMessage.gameObject.SetActive(false);
            betMessage.gameObject.SetActive(true);
            textKetThuc.gameObject.SetActive(false);
        }
        // This overload rebuilds the spent amount from items selected but not yet registered, so
        // pending taps stay charged after the redraw.
        if (bingoInfo.cellPriceGem == 0)
        {
            bingoChipAndGemBoardManager.setup(false, bingoInfo.cellPriceGold, this);
        }
        else
        {
            bingoChipAndGemBoardManager.setup(true, bingoInfo.cellPriceGem, this);
        }
        textCellSelected.text = getCountSelected(bingo.cells) + "/" + bingoInfo.cellCount;
        rectCellSelectedBar.width = ((float)bingoInfo.cellSelected) / (float)bingoInfo.cellCount;
        imageCellSelectedBar.ClipRect = rectCellSelectedBar;
        imageCellSelectedBar.SetSprite(PearlUtils.getBarSelectedColorName(((float)bingoInfo.cellSelected) / (float)bingoInfo.cellCount));
    }

    /// <summary>
    /// Opens the shop, creating it from Resources when no instance exists, on tab 0 for a
    /// gem-priced board and tab 1 otherwise.
    /// </summary>
    public void openChargePopup()
    {
        if (bingoChipAndGemBoardManager.useGem)
        {
            if (TheNewShop.Instance == null)
            {
                TheNewShop popup = Object.Instantiate(Resources.Load("theNewShop", typeof(TheNewShop))) as TheNewShop;
                popup.transform.parent = LockScene.currentScreenObject.transform;
            }
            TheNewShop.Instance.listTab.SelectedIndex = 0;
            TheNewShop.Instance.ChangeTab();
        }
        else
        {
            if (TheNewShop.Instance == null)
            {
                TheNewShop popup = Object.Instantiate(Resources.Load("theNewShop", typeof(TheNewShop))) as TheNewShop;
                popup.transform.parent = LockScene.currentScreenObject.transform;
            }
            TheNewShop.Instance.listTab.SelectedIndex = 1;
            TheNewShop.Instance.ChangeTab();
        }
    }

    /// <summary>
    /// Animates the result only while the board shows the wait message; otherwise it re-requests
    /// the board so that receiveBingoDetail redraws it in its final state. The shown number is
    /// winnerCell + 1 to match the one-based labels.
    /// </summary>
    public void receiveBingoResult(int idBingoInfo, int winnerId, int winnerCell)
    {
        if (waitMessage.gameObject.activeSelf)
        {
            textKetThuc.gameObject.SetActive(false);
            waitMessage.gameObject.SetActive(false);
            betMessage.gameObject.SetActive(false);
            if (thongbao.gameObject.activeSelf)
            {
                thongbao.gameObject.SetActive(false);
            }
            GameObject newGo = (GameObject)GameObject.Instantiate(thongBaoSoTrungThuongModel);
            newGo.transform.parent = this.transform;
            newGo.GetComponent<BingoThongBaoSoTrungThuong>().setup(winnerCell + 1);
            newGo.transform.localPosition = new Vector3(0f, 0f, -25f);
            // The coroutine waits for the announcement object to be gone before revealing the
            // outcome.
            StartCoroutine(choLamNoiOTrungThuong(newGo, winnerCell, winnerId));
        }
        else
        {
            ClientRequest.RequestBingoDetail(bingoInfo.id);
        }

    }
    private IEnumerator choLamNoiOTrungThuong(GameObject go, int winnerCell, int winnerId)
    {
        // Unity's overloaded equality makes a destroyed object compare equal to null, so the loop
        // ends once the announcement object is destroyed.
        while (go != null)
        {
            yield return null;
        }
        if (Config.user.id == winnerId)
        {
            winMessage.gameObject.SetActive(true);
        }
        else
        {
            loseMessage.gameObject.SetActive(true);
        }
        // winnerCell is passed where other calls pass bingo.cellResult.
        listBingoBoardItem[winnerCell].setup(winnerId, winnerCell, winnerId);
        textKetThuc.gameObject.SetActive(true);
    }

    public void openLichSuDatCuoc()
    {
        // Cleared so that backToMain, leaving this board, opens the history popup rather than the
        // main popup.
        mainScript.needReturnMain = false;
        mainScript.openLishSuOSoPopup();
    }

    /// <summary>
    /// Counts taken cells (non-zero owner ids) by subtracting the zeros from the length: [0, 5, 0,
    /// 7] gives 4 - 2 = 2.
    /// </summary>
    public int getCountSelected(int[] cells)
    {
        int result = cells.GetLength(0);
        for (int i = 0; i < cells.GetLength(0); i++)
        {
            if (cells[i] == 0)
            {
                result--;
            }
        }
        return result;
    }
}
