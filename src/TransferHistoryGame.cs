/*
 * Shows one transfer record as text labels and highlights whichever side, sender or recipient,
 * matches the current user.
 */
using UnityEngine;
using tofu.god.model;

public class TransferHistoryGame : MonoBehaviour {

	public tk2dTextMesh fromIdLabel;
	public tk2dTextMesh toIdLabel;
	public tk2dTextMesh fromNameLabel;
	public tk2dTextMesh toNameLabel;
	public tk2dTextMesh timestampLabel;
	public tk2dTextMesh amountLabel;
	public GameObject bg;

	TransferHistory transferHistory;

	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{			
	}


	public void SetTransferHistory(TransferHistory _transferHistory)
	{
		transferHistory = _transferHistory;


		// Adding an empty string turns the numeric ids into label text.
		fromIdLabel.text = transferHistory.fromId + "";
		toIdLabel.text = transferHistory.toId + "";
		fromNameLabel.text = transferHistory.fromName;
		toNameLabel.text = transferHistory.toName;
		timestampLabel.text = transferHistory.timestamp;
		// The sign is dropped before formatting, so an amount of -500 and one of 500 both show as
		// 500.
		amountLabel.text = Config.FormatGold(Mathf.Abs(transferHistory.amount));

		// When the current user is not the sender, the recipient fields get the highlight color
		// instead.
		if (transferHistory.fromId == Config.user.id)
		{
			fromIdLabel.color = new Color(1, 0.5686275f, 0.003921569f, 1);
			fromNameLabel.color = new Color(1, 0.5686275f, 0.003921569f, 1);
		}
		else
		{
			toIdLabel.color = new Color(1, 0.5686275f, 0.003921569f, 1);
			toNameLabel.color = new Color(1, 0.5686275f, 0.003921569f, 1);
		}
	}



}
