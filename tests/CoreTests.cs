/*
 * Checks engine plumbing outside any UI flow: round-tripping an IExtensible packet through the
 * binary serializer, the MonoBehaviourForSCO per-frame update hub, and how SceneChangeDebug
 * configures the static LogManager when instantiated. The constructor and Dispose both reset the
 * engine host, so objects and static state from one test do not leak into the next.
 */
using System;
using ProtocolBuffer;
using UnityEngine;
using Xunit;

public class CoreTests : IDisposable
{
    public CoreTests() { EngineHost.Reset(); }
    public void Dispose() { EngineHost.Reset(); }

    class Packet : IExtensible
    {
        public byte b; public int i; public bool flag; public string s = string.Empty;
        /// <summary>
        /// The field order here sets the byte layout that the test checks; each field is passed by
        /// ref to DoSomething.
        /// </summary>
        public void Serialize(IArchive ar) { ar.DoSomething(ref b); ar.DoSomething(ref i); ar.DoSomething(ref flag); ar.DoSomething(ref s); }
    }

    [Fact]
    public void SerializerWritesAfterTheGapAndReadsBack()
    {
        var buffer = new byte[64];
        int length = 0;
        Serializer.Serialize(new Packet { b = 7, i = -5, flag = true, s = "签到ab" }, buffer, ref length);
        // 4-byte gap + byte + int + bool + ushort count + 8 UTF-8 bytes
        Assert.Equal(4 + 1 + 4 + 1 + 2 + 8, length);
        // The string's 2-byte length prefix sits at offset 10 (4 + 1 + 4 + 1) and holds 8: two CJK
        // characters at 3 UTF-8 bytes each plus two ASCII bytes.
        Assert.Equal(8, BitConverter.ToUInt16(buffer, 10));
        var back = new Packet();
        // Reading starts at offset 4, skipping the gap.
        Serializer.Deserialize(back, buffer, 4);
        Assert.Equal(7, back.b);
        Assert.Equal(-5, back.i);
        Assert.True(back.flag);
        Assert.Equal("签到ab", back.s);
    }

    [Fact]
    public void MonoBehaviourForSCODrivesItsSubscribersEveryFrame()
    {
        int updates = 0, fixedUpdates = 0;
        MonoBehaviourForSCO.VoidUpdate onUpdate = () => updates++, onFixed = () => fixedUpdates++;
        // These are static events, so the handlers are removed in finally; otherwise later tests
        // would keep counting them.
        MonoBehaviourForSCO.DoUpdate += onUpdate;
        MonoBehaviourForSCO.DoFixedUpdate += onFixed;
        try
        {
            var sco = new GameObject("SCO").AddComponent<MonoBehaviourForSCO>();
            Assert.Same(sco, MonoBehaviourForSCO.GetInstance());
            // Three frames must give exactly three calls to each subscriber.
            EngineHost.RunFrames(3);
            Assert.Equal(3, updates);
            Assert.Equal(3, fixedUpdates);
        }
        finally
        {
            MonoBehaviourForSCO.DoUpdate -= onUpdate;
            MonoBehaviourForSCO.DoFixedUpdate -= onFixed;
        }
    }

    [Fact]
    public void SceneChangeDebugPicksTheLogSettings()
    {
        var prefab = EngineHost.NewAsset("Debug");
        var d = prefab.AddComponent<SceneChangeDebug>();
        d.isTestMode = false; d.LoadAssetBundlesV = true; d.FoceStreamingLoadV = false;
        // Instantiating runs the component's setup, and the copy, not the prefab, becomes
        // m_instance.
        var copy = (GameObject)UnityEngine.Object.Instantiate(prefab);
        Assert.Same(copy.GetComponent<SceneChangeDebug>(), SceneChangeDebug.m_instance);
        Assert.Equal(LogManager.LogDeviceType.Editor, LogManager.DeviceType);
        Assert.False(LogManager.WriteFile);

        // Setting the streaming flag on the prefab switches the next instance to device-debug
        // logging, with file output and timestamps but no stack.
        d.FoceStreamingLoadV = true;
        UnityEngine.Object.Instantiate(prefab);
        Assert.Equal(LogManager.LogDeviceType.DeviceDebug, LogManager.DeviceType);
        Assert.True(LogManager.WriteFile && LogManager.ShowTime && !LogManager.ShowStack);

        // Test mode on its own also selects DeviceDebug.
        d.isTestMode = true; d.FoceStreamingLoadV = false; d.LoadAssetBundlesV = false;
        UnityEngine.Object.Instantiate(prefab);
        Assert.Equal(LogManager.LogDeviceType.DeviceDebug, LogManager.DeviceType);
        // LogManager's settings are static, so they are put back to editor mode before the next
        // test.
        LogManager.Init(false, false, false, LogManager.LogDeviceType.Editor);
    }
}
