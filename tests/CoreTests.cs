/*
 * Round-trips a TID through SerializationUtil and checks that its id, type and domain survive
 * unchanged; the assembly attribute makes every test class run one at a time.
 */
using System.IO;
using tofu.god.serialization;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CoreTests
{
    [Fact]
    public void ModelWrittenWithSerializationUtilReadsBackEqual()
    {
        byte[] data = SerializationUtil.Serialize(new TID(42, TID.TYPE_TABLE, TID.GAME_LIENG));
        TID back = (TID)SerializationUtil.deserialize(data, typeof(TID));
        Assert.Equal(42, back.id);
        Assert.Equal(TID.TYPE_TABLE, back.type);
        Assert.Equal("lieng", back.domain);
    }
}
