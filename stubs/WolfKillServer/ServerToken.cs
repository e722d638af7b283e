// Part of the server stand-ins (the WolfKill server's and the hall server, which compiles this file
// too): the tokens they hand out, each made for what it names (an IM account, a voice channel and
// its user).
using System;
using System.Security.Cryptography;
using System.Text;

internal static class ServerToken
{
    /// <summary>A token made for seed: 32 lower-case hex digits of its SHA-256.</summary>
    public static string Make(string seed)
    {
        return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(seed))).Substring(0, 32).ToLowerInvariant();
    }
}
