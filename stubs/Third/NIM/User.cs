// Stand-in of the NIM SDK's user API: name cards and the blacklist, kept on this machine. No card
// is known until one is stored, so the lookups answer with what is held.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NIM.User
{
    public class UserNameCard
    {
        public string AccountId { get; }
        public string NickName { get; }
        public string IconUrl { get; }
    }

    public static class UserAPI
    {
        internal static readonly Dictionary<string, UserNameCard> Cards = new Dictionary<string, UserNameCard>();
        internal static readonly HashSet<string> Blacklist = new HashSet<string>();

        public static void GetUserNameCard(List<string> accountIdList, Action<UserNameCard[]> handler)
        {
            handler?.Invoke(accountIdList.Where(Cards.ContainsKey).Select(id => Cards[id]).ToArray());
        }

        public static void QueryUserNameCardOnline(List<string> accountIdList, Action<UserNameCard[]> handler)
        {
            GetUserNameCard(accountIdList, handler);
        }

        public static void SetBlacklist(string accountId, bool inBlacklist, Action<ResponseCode, string, bool, string, IntPtr> handler)
        {
            if (inBlacklist) Blacklist.Add(accountId); else Blacklist.Remove(accountId);
            handler?.Invoke(ResponseCode.kNIMResSuccess, accountId, inBlacklist, null, IntPtr.Zero);
        }
    }
}
