/*
 * Small recursive JSON reader. ToJson builds LE_Json nodes by asking ReadString for the text
 * before the next {, }, : or , and recursing on what follows, storing each child both by key and
 * in order. StrInfo carries one such step: the cleaned token, the delimiter found and the
 * remaining text. Values are stored as child nodes keyed by their own text, so a value is read
 * through its key node's ToString.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class StrInfo 
{
	public string m_CStr = "";
	public string m_NStr = "";
	public char m_FChar = (char)0;
}

public class LE_Json
{
	public IDictionary<string, LE_Json> m_Table;
	public ArrayList m_Array; 
	public string m_Key;
	//父节点
	public LE_Json m_Pre; 
	//是否临时节点
	public bool m_IsTemp;
	//下级数量
	public int Count;

	public LE_Json() 
	{
		m_Table = new Dictionary<string, LE_Json>();
		m_Array = new ArrayList();
	}

	//递归方式解析数据
	public StrInfo ToJson( string S ) 
	{
		StrInfo SinfoS = ReadString(S);
		//如果用 : 分割开
		if( SinfoS.m_FChar==':' ) 
		{
			// Example: root.ToJson on {"a":1} creates a child keyed a, whose only child is keyed
			// 1, so root["a"].ToString() returns "1".
			m_Key = SinfoS.m_CStr;
			LE_Json S0 = new LE_Json();
			S0.m_Pre = this;
			SinfoS = S0.ToJson(SinfoS.m_NStr);
			if( !S0.m_IsTemp ) 
			{
				m_Array.Add(S0);
				// Dictionary.Add throws when the same key appears twice at one level.
				m_Table.Add( S0.m_Key, S0 );
				Count++;
			}
		}
		else if( SinfoS.m_FChar==',' )  
		{
			//如果用逗号分隔                      string xx,
			m_Key = SinfoS.m_CStr;
			return SinfoS;
		}
		else if( SinfoS.m_FChar=='}' )          //key}
		{
			//这种遇见}直接返回
			m_Key = SinfoS.m_CStr;
			return SinfoS;
		}
		else if( SinfoS.m_FChar=='{' )        //key:{
		{
			//遇见{生成一个临时的Json节点,并且循环,返回整理好这一节点
			m_IsTemp = true;
			// A node opened by { is temporary and is not kept itself; its children go to its
			// parent, so {"a":{"b":1}} is reached as root["a"]["b"]. The loop continues past each
			// comma until a closing brace.
			while( SinfoS.m_FChar!='}' ) 
			{
				LE_Json S00 = new LE_Json();
				SinfoS = S00.ToJson(SinfoS.m_NStr);
				//如果为空表示第一次
				if( m_Pre==null ) 
				{
					m_Array.Add(S00);
					m_Table.Add( S00.m_Key, S00 );
					Count++;
				}
				else 
				{
					m_Pre.m_Array.Add(S00);
					m_Pre.m_Table.Add( S00.m_Key, S00 );
					m_Pre.Count++;
				}
			}
			SinfoS = ReadString( SinfoS.m_NStr );
			return SinfoS;
		}
		return SinfoS;
	}

	//读取字符串
	public StrInfo ReadString( string S )
	{
		StrInfo SinfoS = new StrInfo();
		if( S=="" || S==null ) return SinfoS;
		// Only the first 256 characters are scanned for a delimiter, while m_NStr is still cut
		// from the full string.
		char[] Cs = new char[256];
		if( S.Length > 256 ) 
		{
			S.CopyTo( 0, Cs , 0, 256 );
		}
		else 
		{
			Cs = S.ToCharArray();
		}

		int i = 0;
		for( ; i<Cs.Length; i++ ) 
		{
			if( Cs[i]=='{' || Cs[i]=='}' || Cs[i]==':' 
			   		|| Cs[i]==','  ) 
			{
				SinfoS.m_FChar = Cs[i];
				break;
			}
			SinfoS.m_CStr += Cs[i].ToString();
		}

		if( i+1 < Cs.Length ) SinfoS.m_NStr = S.Substring( i+1 );
		SinfoS.m_CStr = FormatStr( SinfoS.m_CStr );
		return SinfoS;
	}

	//过滤数据
	public string FormatStr( string S )
	{
		char[] CS = S.ToCharArray();
		string SS = "";
		//过滤掉string char float等关键字 
		for( int i=0; i<S.Length; i++ ) 
		{
			// Quotes, spaces, tabs and line breaks are removed anywhere in the token; for example,
			// "a" with padding becomes a.
			if( CS[i]!='"' && CS[i]!='\n' && CS[i]!='\r' && CS[i]!=' '  && CS[i]!='\t' ) 
			{
				SS += CS[i].ToString();
			}
		}
		return SS;
	}

	public override string ToString()
	{
		return (m_Array[0] as LE_Json).m_Key;
	}

	//对象[数组名]方式访问棱Json
	public LE_Json this[string prop_name] {  
		get { 
			return m_Table[ prop_name ];
		}    
		set { 
		}
	}

	//对象[数组角标]方式访问棱Json
	public LE_Json this[int index] {    
		get { 
			return m_Array[index] as LE_Json; 
		}    
		set { 
		}
	}
}
