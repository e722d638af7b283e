using System;
using System.Net;
using LitJson;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// web server返回值
/// </summary>
public interface IWebResponse :IDisposable
{
    /// <summary>
    /// 接口返回HTTP码
    /// </summary>
    HttpStatusCode httpCode { get; }

    /// <summary>
    /// 服务器返回的JSON字符串
    /// </summary>
    string json { get; }

    /// <summary>
    /// 获得服务器返回的CODE
    /// </summary>
    int GetServerCode();

    /// <summary>
    /// 获得服务器返回的错误信息
    /// </summary>
    string GetServerError();

    /// <summary>
    /// 判断是否获得成功，服务器返回
    /// </summary>
    bool IsSuccess();

    #region JSON

    /// <summary>
    /// 获得JSONNODE，注意只能在主线程调用
    /// </summary>
    JSONNode GetJsonNode();

    /// <summary>
    /// 序列化成对象
    /// </summary>
    T DeserializeObject<T>();

    #endregion
}
