using System;
using System.Collections.Generic;
using SimpleJSON;
using Xunit;

/// <summary>
/// Part 004 (Common): one test a job, then the rules and error paths those rest on.
/// </summary>
public class Part004Tests
{
    // ---- SimpleJSON: parse and write back ----

    [Fact]
    public void SimpleJson_ParsesAndWritesBack()
    {
        const string text = "{\"error\":0,\"data\":{\"list\":[{\"id\":7,\"title\":\"a\\\"b\\u4e2d\"},{\"id\":8}],\"ok\":true,\"none\":null},\"rate\":1.5}";
        JSONNode node = JSONNode.Parse(text);

        int error = node["error"];
        Assert.Equal(0, error);
        Assert.Equal(2, node["data"]["list"].Count);
        Assert.Equal(7, node["data"]["list"][0]["id"].AsInt);
        Assert.Equal("a\"b中", (string)node["data"]["list"][0]["title"]);
        Assert.True(node["data"]["ok"].AsBool);
        Assert.Equal(1.5, (double)node["rate"]);

        node["error"] = 555;
        node["error_msg"] = "failed";
        Assert.Equal(text.Replace("\"error\":0", "\"error\":555").Replace("\\u4e2d", "中").TrimEnd('}') + ",\"error_msg\":\"failed\"}",
            node.ToString());
        Assert.Equal(node.ToString(), JSONNode.Parse(node.ToString()).ToString());
    }

    [Fact]
    public void SimpleJson_MissingAndNullReadAsNullZeroAndFalse()
    {
        JSONNode node = JSON.Parse("{\"a\":null,\"n\":3}");

        Assert.True(node["missing"] == null);
        Assert.True(node["a"] == null);
        Assert.True(node["missing"]["deeper"] == null);
        Assert.False(node["n"] == null);
        Assert.Equal(0, (int)node["missing"]);
        Assert.Null((string)node["missing"]);
        Assert.False(node["missing"].AsBool);
        Assert.Null(node["missing"].AsArray);
        Assert.Equal(0, node["missing"].Count);
    }

    [Fact]
    public void SimpleJson_ComparesByValue()
    {
        JSONNode node = JSONNode.Parse("{\"error\":3,\"name\":\"x\",\"code\":\"12\",\"flag\":true}");

        Assert.True(node["error"] != 0);
        Assert.True(node["error"] == 3);
        Assert.True(node["name"] == "x");
        Assert.True(node["code"] == 12);
        Assert.False(node["error"] == "3");
        Assert.True(node["flag"] == true);
    }

    [Fact]
    public void SimpleJson_BuildsObjectsAndArrays()
    {
        var speakers = new JSONArray();
        speakers.Add(1);
        speakers.Add(new JSONObject { ["uid"] = 2 });
        JSONNode result = new JSONObject
        {
            ["backType"] = "volume",
            ["errorMsg"] = null,
            ["speakers"] = speakers,
        };

        Assert.Equal("{\"backType\":\"volume\",\"errorMsg\":null,\"speakers\":[1,{\"uid\":2}]}", result.ToString());
        var seen = new List<int>();
        foreach (KeyValuePair<string, JSONNode> item in JSONNode.Parse("[4,5]").AsArray) seen.Add(item.Value);
        foreach (JSONNode item in JSONNode.Parse("[6]").AsArray) seen.Add(item);
        Assert.Equal(new[] { 4, 5, 6 }, seen);
    }

    [Theory]
    [InlineData("")]
    [InlineData("{\"a\":1")]
    [InlineData("{\"a\" 1}")]
    [InlineData("[1,2] x")]
    [InlineData("{\"a\":\"open}")]
    [InlineData("{\"a\":tru}")]
    public void SimpleJson_MalformedTextThrows(string text)
    {
        Assert.Throws<FormatException>(() => JSONNode.Parse(text));
    }

    // ---- LE pool and events ----

    sealed class PooledItem : LE_Pool_O
    {
        public int Inits;
        public int Clears;
        public override void Init() { Inits++; }
        public override void Clear() { Clears++; }
    }

    [Fact]
    public void LePool_ReusesReturnedObjects()
    {
        LE_Pool<PooledItem> pool = LE_Pool<PooledItem>.Get();
        PooledItem first = pool.Create();
        Assert.Equal(1, first.Inits);

        pool.Destroy(first);
        Assert.Equal(1, first.Clears);

        // A returned object goes to the back: it comes out again once the fresh ones before it are used.
        var handedOut = new HashSet<PooledItem>();
        PooledItem again = null;
        for (int i = 0; i < 200 && again == null; i++)
        {
            PooledItem item = pool.Create();
            Assert.True(handedOut.Add(item));
            if (item == first) again = item;
        }
        Assert.Same(first, again);
        Assert.Equal(2, first.Inits);
    }

    [Fact]
    public void LeEvents_CallEachHandlerOnceAndDropEmptyEvents()
    {
        var calls = new List<string>();
        EventFunction a = o => calls.Add("a" + o);
        EventFunction b = null;
        b = o =>
        {
            calls.Add("b" + o);
            LE_Event_Mgr.Get().DelEvent("test004", b);
        };
        LE_Event_Mgr events = LE_Event_Mgr.Get();

        events.AddEvent("test004", a);
        events.AddEvent("test004", b);
        events.AddEvent("test004", a);
        events.DispatchEvent("test004", 1);
        events.DispatchEvent("test004", 2);
        events.DelEvent("test004", a);
        events.DispatchEvent("test004", 3);

        Assert.Equal(new[] { "b1", "a1", "a2" }, calls);
    }
}
