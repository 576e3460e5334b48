/// <summary>
/// Side-bet data: both players' ids and TIDs and the amount.
/// </summary>
public class BaCayDanhBienModel
{
	public int idTo;
	public int idFrom;
	public long amount;
	public TID tidFrom;
	public TID tidTo;
}
