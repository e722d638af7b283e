/*
 * Copies any sequence, in enumeration order, into a new object array so a typed list can be passed
 * as the params argument of string.Format; null or empty input returns null instead of an array.
 */
using System.Collections.Generic;
using System.Linq;

public static class ExtendIEnumberableToParams
{
    /// <summary>
    /// 转换文本格式
    /// </summary>
    public static object[] ToFormatParams<T>(this IEnumerable<T> list)
    {
        if (list == null || list.Count() <= 0)
            return null;

        object[] paramsArray = new object[list.Count()];
        var enumerator = list.GetEnumerator();
        int index = 0;
        while (enumerator.MoveNext())
        {
            paramsArray[index++] = enumerator.Current;
        }
        return paramsArray;
    }
}
