using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

// The helpers that the game code calls.
public class HelperTests
{
    [Fact]
    public void ErrQueueIsOneSharedFirstInFirstOutQueue()
    {
        ErrQueue.Instance.Enqueue("first");
        ErrQueue.Instance.Enqueue("second");
        Assert.Equal(2, ErrQueue.Instance.Count());
        Assert.Equal("first", ErrQueue.Instance.Dequeue());
        Assert.Equal("second", ErrQueue.Instance.Dequeue());
    }

    [Fact]
    public void GetTypeSearchesUnityEngineTheGameTheFirstpassThenSystem()
    {
        Assert.Equal(typeof(GameObject), GameTools.GetType("GameObject"));
        Assert.Equal(typeof(Vector2), GameTools.GetType("UnityEngine.Vector2"));
        Assert.Equal(typeof(Spine.Unity.ISkeletonComponent), GameTools.GetType("Spine.Unity.ISkeletonComponent"));
        Assert.Equal(typeof(Spine.Skeleton), GameTools.GetType("Spine.Skeleton"));
        Assert.Equal(typeof(Uri), GameTools.GetType("System.Uri"));
        Assert.Null(GameTools.GetType("NoSuchType"));
    }

    [Fact]
    public void HtmlUtilWritesTagsThatFilterHtmlRemoves()
    {
        Assert.Equal("[0000ff]x[-]", HtmlUtil.Font("x", 0xffu));
        Assert.Equal("[ffffff]me[-][00ff00] hi[-]\n", HtmlUtil.Wapper("me", "hi", "ffffff", "00ff00", " "));
        Assert.Equal("\nx\n", HtmlUtil.Br("x"));
        Assert.Equal("go", HtmlUtil.FilterHtml(HtmlUtil.Link("go", "open")));
        Assert.Equal("ok\n", HtmlUtil.FilterHtml(HtmlUtil.FontBr("ok", 0x00ff00u)));
        Assert.Equal("<color=#ADFF2F>m</color>", HtmlUtil.StringDebugColor("m", new Color(0.678f, 1f, 0.184f)));
    }

    [Fact]
    public void MD5HashGetsAndVerifiesTextBytesAndStreams()
    {
        Assert.Equal("a7bac2239fcdcb3a067903d8077c4a07", MD5Hash.Get("中文"));
        byte[] abc = Encoding.UTF8.GetBytes("abc");
        Assert.True(MD5Hash.Verify(abc, "900150983cd24fb0d6963f7d28e17f72"));
        Assert.True(MD5Hash.Verify(new MemoryStream(abc), "900150983CD24FB0D6963F7D28E17F72"));
        Assert.False(MD5Hash.Verify("abd", "900150983cd24fb0d6963f7d28e17f72"));
    }

    [Fact]
    public void TranSlateAnglesWrapAcrossZero()
    {
        Assert.Equal(90f, TranSlate.Vec2ChangeAngle(new Vector2(1f, 1f), new Vector2(2f, 1f)), 3);
        Assert.Equal(270f, TranSlate.Vec3ChangeAngle(new Vector3(0f, 9f, 0f), new Vector3(-1f, 0f, 0f)), 3);
        Assert.True(TranSlate.IsInAngleRange(5f, 355f, 20f));
        Assert.True(TranSlate.IsInAngleRange(350f, 5f, 20f));
        Assert.True(TranSlate.IsInAngleRange(100f, 90f, 20f));
        Assert.False(TranSlate.IsInAngleRange(180f, 355f, 20f));
        Assert.False(TranSlate.IsInAngleRange(120f, 90f, 20f));
    }

    [Fact]
    public void TranSlateMeasuresClampsAndKeepsOffsetsInRange()
    {
        Assert.Equal(3f, TranSlate.PosToLineLength(new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 5f), new Vector3(3f, 0f, 1f)));
        Assert.Equal(2f, TranSlate.PosToLineLength(new Vector3(0f, 0f, 0f), new Vector3(5f, 0f, 0f), new Vector3(1f, 0f, 2f)));
        Assert.Equal((float)Math.Sqrt(0.5), TranSlate.PosToLineLength(new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 1f), new Vector3(1f, 0f, 0f)), 5);
        Assert.Equal(3f, TranSlate.GetTrue(5f, 3f, 1f));
        Assert.Equal(1f, TranSlate.GetTrue(0f, 3f, 1f));
        Vector2 pos = TranSlate.GetPosBtweenRange(new Vector3(0f, 0f), 10f, 10f, -1f, 1f, -2f, 2f);
        Assert.InRange(pos.x, -1f, 1f);
        Assert.InRange(pos.y, -2f, 2f);
        Assert.True(TranSlate.isInBetweem(new Vector3(0f, 0f), new Vector3(1f, 1f), 2f, 2f));
        Assert.False(TranSlate.isInBetweem(new Vector3(0f, 0f), new Vector3(1f, 1f), 0.5f, 2f));
    }

    class Finder : MonoBehaviourExt
    {
        public GameObject Find(string path)
        {
            return FindChild(path);
        }
    }

    [Fact]
    public void BehaviourBasesFindChildrenAndKeepOneInstance()
    {
        Application.Quit();
        GameObject go = new GameObject("root");
        GameObject child = new GameObject("child");
        child.transform.SetParent(go.transform);
        Finder finder = go.AddComponent<Finder>();
        Assert.Same(child, finder.Find("child"));
        Assert.Throws<Exception>(() => finder.Find("none"));

        GlobalTimer timer = go.AddComponent<GlobalTimer>();
        Assert.True(GlobalTimer.Exists);
        Assert.Same(timer, GlobalTimer.Instance);
        Assert.Throws<InvalidOperationException>(() => new GameObject("second").AddComponent<GlobalTimer>());
        UnityEngine.Object.Destroy(timer);
        Assert.False(GlobalTimer.Exists);
    }
}
