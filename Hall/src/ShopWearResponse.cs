/*
 * Result of a wear request: an integer error code, its message and an integer status, each bound
 * by key.
 */
using System.Text.Json;
using Newtonsoft.Json;
using UnityEngine;

public class ShopWearResponse
{
    [Newtonsoft.Json.JsonProperty("error")]
    public int error { get; set; }

    [Newtonsoft.Json.JsonProperty("error_msg")]
    public string error_msg { get; set; }

    [Newtonsoft.Json.JsonProperty("status")]
    public int status { get; set; }
}
