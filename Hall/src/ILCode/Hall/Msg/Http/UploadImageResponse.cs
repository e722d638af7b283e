/*
 * Empty response type; JSON read into it keeps no fields.
 */
using Common;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

namespace ILCode.Hall.Msg.Http
{
    public class UploadImageResponse
    {

    }
}
