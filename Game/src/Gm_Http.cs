/*
 * Blocking HTTP helper built on HttpWebRequest. Get and Post each send one request, read the whole
 * response body as UTF-8 and return it as a string, closing the response and dropping the request
 * before returning.
 */
using System.IO;
using System.Collections.Generic;
using System.Net;
using System.Text;

public class Gm_Http : Gm_Pool_O
{
	private HttpWebRequest m_Req;

	public string Get( string w3 )
	{
		m_Req = (HttpWebRequest)WebRequest.Create( w3 );
		m_Req.Method = "GET";
		// A failing status or connection makes GetResponse throw, so the caller gets an exception
		// instead of a string.
		HttpWebResponse rep = (HttpWebResponse)m_Req.GetResponse();

		Stream stream = rep.GetResponseStream();
		StreamReader read = new StreamReader(stream, Encoding.GetEncoding("utf-8"));
		string str = read.ReadToEnd();

		rep.Close();
		stream.Close();
		read.Close();
		m_Req.Abort();
		m_Req = null;

		return str;
	}

	public string Post( string w3, IDictionary<string, string> parameters )
	{
        m_Req = (HttpWebRequest)WebRequest.Create(w3);
		m_Req.Method = "POST";
		m_Req.ContentType = "application/x-www-form-urlencoded";

		
		// Parameters become a form body of key=value pairs joined by &, written as given with no
		// escaping and ASCII-encoded. For example, a=1 and b=2 give "a=1&b=2" in the dictionary's
		// enumeration order. With no parameters, no body is written.
		if( parameters!=null && parameters.Count > 0 )
		{
			StringBuilder WBuilder = new StringBuilder();
			int Start = 0;
			foreach( string key in parameters.Keys ) 
			{
				if( Start > 0 ) 
				{
					WBuilder.AppendFormat("&{0}={1}", key, parameters[key]);
				}
				else 
				{
					WBuilder.AppendFormat("{0}={1}", key, parameters[key]);
					Start++;
				}
			}

			byte[] bytes = System.Text.Encoding.ASCII.GetBytes(WBuilder.ToString());
			using( Stream reqStream = m_Req.GetRequestStream( ) ) 
			{
				reqStream.Write(bytes, 0, bytes.Length);
			}
		}

		HttpWebResponse rep = (HttpWebResponse)m_Req.GetResponse();

		Stream streamR = rep.GetResponseStream();
		StreamReader read = new StreamReader(streamR, Encoding.GetEncoding("utf-8"));
		string str = read.ReadToEnd();

		rep.Close();
		streamR.Close();
		read.Close();
		m_Req.Abort();
		m_Req = null;

		return str;
	}
}
