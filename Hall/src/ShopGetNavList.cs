/*
 * Maps the shop navigation reply: ShopGetNavListResponse holds the user's id, avatar and balances,
 * three lists of fragment activity entries and the navList of tabs. Each NavList has titles, icon
 * variants, a TwoNavList sub-tab list, a unit text and a UnitList lookup. Explicit JsonProperty
 * keys let the C# names change, but the key strings must match the reply exactly.
 */
using System.Collections.Generic;

public class NavList
{
    [Newtonsoft.Json.JsonProperty("type")]
    public string type { get; set; }

    [Newtonsoft.Json.JsonProperty("title")]
    public string title { get; set; }

    [Newtonsoft.Json.JsonProperty("alias")]
    public string alias { get; set; }

    [Newtonsoft.Json.JsonProperty("icon")]
    public string icon { get; set; }

    [Newtonsoft.Json.JsonProperty("icon_select_bg")]
    public string icon_select_bg { get; set; }

    [Newtonsoft.Json.JsonProperty("icon_select")]
    public string icon_select { get; set; }

    [Newtonsoft.Json.JsonProperty("icon_wolf")]
    public string icon_wolf { get; set; }

    [Newtonsoft.Json.JsonProperty("icon_select_wolf")]
    public string icon_select_wolf { get; set; }

    [Newtonsoft.Json.JsonProperty("twoNavList")]
    public List<TwoNavList> twoNavList { get; set; }
    [Newtonsoft.Json.JsonProperty("unit")]
    public string unit { get; set; }
    [Newtonsoft.Json.JsonProperty("unitList")]
    public UnitList unitList { get; set; }
}

/// <summary>
/// RoleFagmentActive, RoleFragmentActive and FragmentActive have identical fields, and each is
/// bound to its own list in the response.
/// </summary>
public class RoleFagmentActive
{
    [Newtonsoft.Json.JsonProperty("id")]
    public int id { get; set; }
    [Newtonsoft.Json.JsonProperty("title")]
    public string title { get; set; }
    [Newtonsoft.Json.JsonProperty("url")]
    public string url { get; set; }
}

public class RoleFragmentActive
{
    [Newtonsoft.Json.JsonProperty("id")]
    public int id { get; set; }
    [Newtonsoft.Json.JsonProperty("title")]
    public string title { get; set; }
    [Newtonsoft.Json.JsonProperty("url")]
    public string url { get; set; }
}

public class FragmentActive
{
    [Newtonsoft.Json.JsonProperty("id")]
    public int id { get; set; }
    [Newtonsoft.Json.JsonProperty("title")]
    public string title { get; set; }
    [Newtonsoft.Json.JsonProperty("url")]
    public string url { get; set; }
}

public class ShopGetNavListResponse
{
    [Newtonsoft.Json.JsonProperty("uid")]
    public int uid { get; set; }
    /// <summary>
    /// The key is spelled avtar; changing the attribute string stops the avatar from being filled.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("avtar")]
    public string avtar { get; set; }
    /// <summary>
    /// coin is text, while fragment, roleFragment and diamond are integers.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("coin")]
    public string coin { get; set; }
    [Newtonsoft.Json.JsonProperty("fragment")]
    public int fragment { get; set; }
    [Newtonsoft.Json.JsonProperty("fragmentActive")]
    public List<FragmentActive> fragmentActive { get; set; }
    [Newtonsoft.Json.JsonProperty("roleFragment")]
    public int roleFragment { get; set; }
    [Newtonsoft.Json.JsonProperty("roleFragmentActive")]
    public List<RoleFragmentActive> roleFragmentActive { get; set; }
    /// <summary>
    /// This key differs from roleFragmentActive by one letter; each key fills its own list, and a
    /// key absent from the reply leaves its list null.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("roleFagmentActive")]
    public List<RoleFagmentActive> roleFagmentActive { get; set; }
    [Newtonsoft.Json.JsonProperty("diamond")]
    public int diamond { get; set; }
    [Newtonsoft.Json.JsonProperty("navList")]
    public List<NavList> navList { get; set; }
}

public class TwoNavList
{
    [Newtonsoft.Json.JsonProperty("navid")]
    public string navid { get; set; }

    [Newtonsoft.Json.JsonProperty("title")]
    public string title { get; set; }

    [Newtonsoft.Json.JsonProperty("selected")]
    public int selected { get; set; }
}

public class UnitList
{
    /// <summary>
    /// Keys "1", "2" and "3" are not C# identifiers, so the properties are named _1 to _3; under
    /// Newtonsoft defaults any other digit key is ignored.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("1")]
    public string _1 { get; set; }
    [Newtonsoft.Json.JsonProperty("2")]
    public string _2 { get; set; }
    [Newtonsoft.Json.JsonProperty("3")]
    public string _3 { get; set; }
}
