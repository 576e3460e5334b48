using System.IO;
using tofu.god.serialization;
using UnityEngine;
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

    [Fact]
    public void EngineRunsOnEnableUpdateAndCoroutineOfABehaviour()
    {
        Host.Reset();
        AutoDeactive fade = new GameObject("fade").AddComponent<AutoDeactive>();
        for (int i = 0; i < 15; i++) Host.Frame(1f / 30f);
        Assert.True(fade.gameObject.activeSelf);
        Assert.InRange(fade.sprite.color.a, 0.4f, 0.6f);
        for (int i = 0; i < 20; i++) Host.Frame(1f / 30f);
        Assert.False(fade.gameObject.activeSelf);
    }
}
