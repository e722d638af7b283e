// Part of the hall server's stand-in: the users it holds, each named by the passport cookie the
// server made for it at a phone login, or by one of the test accounts the client's DlgDebug lists.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

/// <summary>A user of the server: its uid, its phone (none for a test account), its name and the
/// first page the server holds for it (twStartupJump's targetId: 0 home, 1 the KaiHei hall).</summary>
public sealed class HallUser
{
    public int Uid;
    public string Phone;
    public string Name;
    public int Page;
    public string Passport;
    /// <summary>The user's balance of diamonds: none, as no purchase is paid on this machine.</summary>
    public int Diamond;
}

/// <summary>The server's users by passport and by phone. Safe to use from the server's thread
/// and a caller's at once.</summary>
public sealed class HallUsers
{
    /// <summary>The uids of DlgDebug's test accounts, in the order of their passports
    /// (PASSPORT_TOKEN_PLACEHOLDER_01 ...).</summary>
    static readonly int[] TestAccounts =
    {
        21837085, 2423206, 11111, 18713535, 18609763, 15349242, 18252013, 3486368, 107833, 2666954, 821771420,
        3439114, 228564, 123123, 20931452, 20684160, 222222222, 23054861, 15086798, 11111111, 27105856, 27363573,
    };

    /// <summary>The first uid given to a phone's user, above every test account's.</summary>
    const int FirstPhoneUid = 900000001;

    readonly Dictionary<string, HallUser> _byPassport = new Dictionary<string, HallUser>();
    readonly Dictionary<string, HallUser> _byPhone = new Dictionary<string, HallUser>();

    /// <summary>The first page each user starts with (0, the home page, unless the server's
    /// command line says otherwise).</summary>
    readonly int _page;

    public HallUsers(int page)
    {
        _page = page;
        for (int i = 0; i < TestAccounts.Length; i++)
        {
            var user = new HallUser { Uid = TestAccounts[i], Name = "test" + TestAccounts[i], Page = page, Passport = "PASSPORT_TOKEN_PLACEHOLDER_" + (i + 1).ToString("00") };
            _byPassport[user.Passport] = user;
        }
    }

    /// <summary>The user a passport cookie's value names, or null.</summary>
    public HallUser ByPassport(string passport)
    {
        if (string.IsNullOrEmpty(passport)) return null;
        lock (_byPassport) return _byPassport.TryGetValue(passport, out var user) ? user : null;
    }

    /// <summary>The user with the uid, or null.</summary>
    public HallUser ByUid(int uid)
    {
        lock (_byPassport) return _byPassport.Values.FirstOrDefault(user => user.Uid == uid);
    }

    /// <summary>Signs the phone's user in (adding it the first time, on the server's page) with a
    /// new passport, which replaces the one it had.</summary>
    public HallUser SignIn(string phone)
    {
        lock (_byPassport)
        {
            if (!_byPhone.TryGetValue(phone, out var user))
                _byPhone[phone] = user = new HallUser { Uid = FirstPhoneUid + _byPhone.Count, Phone = phone, Name = phone, Page = _page };
            if (user.Passport != null) _byPassport.Remove(user.Passport);
            user.Passport = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
            _byPassport[user.Passport] = user;
            return user;
        }
    }
}
