/*
 * Holds one football match listing read from a server message: the names and logos of both sides,
 * three more strings, remainTime, score, four floats and matchID. Serialize writes nothing.
 */
using System.IO;
using tofu.god.serialization;

public class BongDa : tofu.god.serialization.TofuSerializable
{

    public string homeName;
    public string homeLogo;
    public string awayName;
    public string awayLogo;
    public string tylecatran;
    public string taixiu;
    public string starttime;
    public int remainTime;
    public string score ;
    public float homeAn;
    public float awayAn;
    public float taiAn;
    public float xiuAn;
    public int matchID;
    /// <summary>
    /// Deserialize never reads page, so it keeps whatever the caller sets, which is 0 by default.
    /// </summary>
    public int page;


    public BongDa()
    {

    }



    public void Deserialize(BinaryReader input)
    {
        this.homeName = SerializationUtil.ReadString(input);
        this.homeLogo = SerializationUtil.ReadString(input);
        this.awayName = SerializationUtil.ReadString(input);
        this.awayLogo = SerializationUtil.ReadString(input);

        this.tylecatran = SerializationUtil.ReadString(input);
        this.taixiu = SerializationUtil.ReadString(input);
        this.starttime = SerializationUtil.ReadString(input);
        // remainTime is the only int among the strings, and score is read after it rather than
        // with the other strings.
        this.remainTime = SerializationUtil.ReadInt(input);
        this.score = SerializationUtil.ReadString(input);

        this.homeAn = SerializationUtil.ReadFloat(input);
        this.awayAn = SerializationUtil.ReadFloat(input);
        this.taiAn = SerializationUtil.ReadFloat(input);
        this.xiuAn = SerializationUtil.ReadFloat(input);

        this.matchID = SerializationUtil.ReadInt(input);
    }

    public void Serialize(BinaryWriter output)
    {
      
    }
}
