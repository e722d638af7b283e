/*
 * JSON shapes of the long-connection info reply. CommonSocket wraps an error code, a message and
 * the data. CommonSocketData holds the server host and port, and the login fields that
 * CommonSocketMgr sends after connecting.
 */
using System; using System.Text.Json;
using System.Text.Json.Serialization;
using Selrevio.Proto;

public class CommonSocketData  
{ 
	/// <summary>
	/// Host only; CommonSocketMgr joins it with server_port into a wss URL.
	/// </summary>
	[JsonPropertyName("server_url")]
	public string server_url { get; set; } 
	[JsonPropertyName("server_port")]
	public int server_port { get; set; } 
	[JsonPropertyName("uid")]
	public int uid { get; set; } 
	[JsonPropertyName("time")]
	public int time { get; set; } 
	[JsonPropertyName("token")]
	public string token { get; set; } 
	[JsonPropertyName("multi")]
	public int multi { get; set; } 
	[JsonPropertyName("ver")]
	public int ver { get; set; } 
} 
public class CommonSocket  
{ 
	[JsonPropertyName("error")]
	public int error { get; set; } 
	[JsonPropertyName("error_msg")]
	public string error_msg { get; set; } 
	[JsonPropertyName("data")]
	public CommonSocketData data { get; set; } 
} 
