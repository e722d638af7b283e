/*
 * Holds the reply to a run-game check: RunGameCheck wraps error, error_msg and a RunGameCheckData,
 * which nests RunGameCheckDataTransPara under transPara. No property here has a JsonProperty
 * attribute, so Newtonsoft.Json binds JSON keys to property names without regard to case. Renaming
 * any property, including the snake_case ones, changes which key it reads.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class RunGameCheckData
{
    
	public int canJoin{ get; set; }
	
	public string title{ get; set; }
	
	public string content{ get; set; }
	
	/// <summary>
	/// button is a List&lt;object&gt;, so each element is whatever Newtonsoft builds from the JSON
	/// value, for example a JObject for a JSON object.
	/// </summary>
	public List<object> button{ get; set; }
	
	public int fid{ get; set; }
	
	public int pcid{ get; set; }
	
	public int gameType{ get; set; }

	public int verTypeid { get; set; }
	
	public string type_icon{ get; set; }
	
	public int game_position{ get; set; }
	
	public int cid{ get; set; }
	
	public int typeid{ get; set; }
	
	public string channel_name{ get; set; }
	
	public string gameArea{ get; set; }
	
	public int is_u3d{ get; set; }
	
	public int joinType{ get; set; }
	
	public int playersType{ get; set; }
	
	public string h5_url { get; set; }
	
	public string gameVersion{ get; set; }
	
	public string gameNativeVersion{ get; set; }
	
	public RunGameCheckDataTransPara transPara{ get; set; }
	
}

public class RunGameCheck
{
    
	public int error{ get; set; }
	
	public string error_msg{ get; set; }
	
	public RunGameCheckData data{ get; set; }
	
}

public class RunGameCheckDataTransPara
{
    public int routeTo{ get; set; }
}
