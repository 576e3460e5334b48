/*
 * Holds a Binh hand in two forms: BinhHand is filled from a binary stream with a type code, an at
 * value and up to three BinhChi. BinhHandGame keeps the on-screen cards of each of the three chi
 * in separate lists and rescales or shifts the cards of one chi at a time.
 */
using System.Collections.Generic;
using System.IO;
using tofu.god.serialization;
using UnityEngine;

public class BinhHand : TofuSerializable
{
    public const int BINH_LUNG = -1;
    public const int NORMAL = 0;
    public const int SANH_RONG = 10;
    public const int DONG_MAU_13 = 9;
    public const int DONG_MAU_12 = 8;
    public const int BA_THUNG = 7;
    public const int BA_SANH = 6;
    public const int LUC_PHE_BON = 5;
    public int at;
    public int type;
    public BinhChi[] chi = new BinhChi[3];

    public BinhHand()
    {
    }

    public void Deserialize(BinaryReader input)
    {
        // Fields are read in stream order: type, then at, then the chi array.
        type = SerializationUtil.ReadInt(input);
        at = SerializationUtil.ReadInt(input);
        TofuSerializable[] chis = SerializationUtil.deserializeArray(input, typeof(BinhChi));
        // chi has room for three entries, so a stream array longer than three throws here.
        for (int i = 0; i < chis.Length; i++)
        {
            chi[i] = (BinhChi) chis[i];
        }
    }

    public void Serialize(BinaryWriter output)
    {
    }
}

public class BinhHandGame
{
    public List<CardGame>[] chi = new List<CardGame>[3];

    public BinhHandGame()
    {
        for (int i = 0; i < 3; i++)
        {
            chi[i] = new List<CardGame>();
        }
    }

    public void clear()
    {
        for (int i = 0; i < 3; i++)
        {
            // Only empties the lists; the card objects themselves are left as they are.
            chi[i].Clear();
        }
    }

    public void setScale(Vector3 scale, int indexChi)
    {
        // indexChi counts from 1, so 1 to 3 map to chi[0] to chi[2], and 0 or 4 throws.
        foreach (CardGame item in chi[indexChi - 1])
        {
            item.gameObject.transform.localScale = scale;
        }
    }

    public void setPos(float increase, int indexChi)
    {
        foreach (CardGame item in chi[indexChi - 1])
        {
            // Only z moves, e.g. z 5 with increase -0.5 becomes 4.5.
            item.gameObject.transform.position = new Vector3(item.gameObject.transform.position.x,
                item.gameObject.transform.position.y, item.gameObject.transform.position.z + increase);
        }
    }

    public void showAce()
    {
    }
}
