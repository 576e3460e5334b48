/// <summary>
/// Holds one message: an int type, a session id, source and destination TIDs, a two-byte checksum
/// buffer and a byte body whose length setBody keeps in step.
/// </summary>
public class Packet
{
	public int type;
	public byte[] checksum;
	public int sessionId;
	protected int length;
	protected byte[] body = null;
	public long startTime = 0;
	public bool encrypted = false;
	public static readonly byte[] PROTOCOL_IDENTIFIER = {0x54,0x4F,0x46,0x55}; // "TOFU"
	public static readonly byte[] PROTOCOL_IDENTIFIER_ENCRYPTED = {0x54,0x30,0x46,0x58}; // "T0FX"

	public TID from;
	public TID to;

	public Packet(int type, int sessionId, TID from, TID to)
	{
		this.type = type;
		this.sessionId = sessionId;
		this.checksum = new byte[2];
		this.from = from;
		this.to = to;
	}

	public byte[] getBody()
	{
		return body;
	}

	public int getLength()
	{
		return length;
	}

	public void setBody(byte[] body)
	{
		// length is reset first so that a null body leaves it at 0 rather than the previous body's
		// size.
		length = 0;
		this.body = body; 
		if (body != null)
		{
			length = body.Length;
		}
	}
}
