/*
 * String helpers for UTF-8 conversion, for display-width counting that weighs characters from '一'
 * to '龥' as two and characters up to 'ÿ' as one, for cutting text to such a width, and for taking
 * the last segment of a URL path.
 */
using System;
using System.Text;
using UnityEngine;

public class StringUtil
{
	public static string ByteToString(byte[] memory)
	{
		return Encoding.GetEncoding("UTF-8").GetString(memory);
	}

	public static byte[] StringToByte(string text)
	{
		return Encoding.GetEncoding("UTF-8").GetBytes(text);
	}

	public static string ConvertToUtf8(string str)
	{
		UTF8Encoding utf8Encoding = new UTF8Encoding();
		byte[] bytes = utf8Encoding.GetBytes(str);
		return utf8Encoding.GetString(bytes);
	}

	public static int CalculatePlaces(string mString)
	{
		// Characters outside both ranges add nothing; e.g. "a一" gives 1 + 2 = 3.
		int num = 0;
		char[] array = mString.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			char c = array[i];
			if (c >= '一' && c <= '龥')
			{
				num += 2;
			}
			else if (c >= '\0' && c <= 'ÿ')
			{
				num++;
			}
		}
		return num;
	}

	public static int CalculatePlacesChinese(string mString)
	{
		int num = 0;
		char[] array = mString.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			char c = array[i];
			if (c >= '一' && c <= '龥')
			{
				num++;
			}
		}
		return num;
	}

	public static int CalculatePlacesNoChinese(string mString)
	{
		int num = 0;
		char[] array = mString.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			char c = array[i];
			if (c >= '一' && c <= '龥')
			{
				num += 2;
			}
			else if (c >= '\0' && c <= 'ÿ')
			{
				num++;
			}
		}
		return num;
	}

	public static string InterceptPlaces(string _mString, int _mLenght)
	{
		int num = 0;
		char[] array = _mString.ToCharArray();
		string text = string.Empty;
		for (int i = 0; i < array.Length; i++)
		{
			// The width is tested before each character is added, so the character that reaches or
			// passes the limit is kept: limit 3 on "ab一c" returns "ab一", of width 4.
			if (num >= _mLenght)
			{
				if (num >= _mLenght)
				{
					break;
				}
			}
			else
			{
				char c = array[i];
				if (c >= '一' && c <= '龥')
				{
					num += 2;
				}
				else if (c >= '\0' && c <= 'ÿ')
				{
					num++;
				}
				text += c.ToString();
			}
		}
		return text.ToString();
	}

	public static string ExtractFieldFromUrl(string url)
	{
		// Takes the text after the last '/' of the path, e.g. path "/a/b.txt" gives "b.txt"; new
		// Uri throws UriFormatException on a relative or malformed string.
		Uri uri = new Uri(url);
		string absolutePath = uri.AbsolutePath;
		int num = absolutePath.LastIndexOf('/');
		return (num == -1) ? absolutePath : absolutePath.Substring(num + 1, absolutePath.Length - (num + 1));
	}
}
