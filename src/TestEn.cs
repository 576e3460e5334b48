/*
 * XORs each byte of Packet.PROTOCOL_IDENTIFIER with KEY, cycling through KEY by index, and logs
 * the first four results as signed bytes, followed by a few literal and cast values.
 */
using UnityEngine;

public class TestEn : MonoBehaviour {

	// Use this for initialization
	void Start () {
		byte[] KEY = new byte[]{0x00, 0x00, 0x00, 0x00, 0x00, 0x00};
		byte[] IDENTIFIER = Packet.PROTOCOL_IDENTIFIER;
		sbyte[] s = new sbyte[IDENTIFIER.Length];
		for (int i = 0; i < IDENTIFIER.Length; i ++) 
			s [i] = (sbyte)(IDENTIFIER [i] ^ KEY [i % (KEY.Length)]);
		Debug.Log (s[0] + " " +s[1] + " " +s[2] + " " +s[3]);
		Debug.Log (86);
		Debug.Log (0x56);
		Debug.Log ((byte)84);
		Debug.Log ((sbyte)84);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
