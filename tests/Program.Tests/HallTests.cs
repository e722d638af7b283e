using Selrevio.Const;
using UnityEngine;
using Xunit;

/// <summary>
/// Hall: one test a job of the hall that builds, through its own code against the
/// game server's stand-in on this machine.
/// </summary>
public class HallTests
{
    [Fact]
    public void UserMessages_FetchTheLatestAnnouncementFromTheServer()
    {
        using var engine = new TestEngine();
        new GameObject("Timers").AddComponent<TimerManager>();
        using var server = new HallServer(TestEngine.FreePort());
        string domain = LE_API_Hall.yapiDomain;
        LE_API_Hall.yapiDomain = server.Url;
        Store.CookieValue = HallServer.PassportCookie + "=PASSPORT_TOKEN_PLACEHOLDER_01";
        try
        {
            var mod = new TW_UserMessageMod();
            mod.GetLatestAnnouncementAsync();

            Assert.True(engine.RunUntil(() => mod.LatestAnnouncement != null, 100000));
            Assert.Empty(mod.LatestAnnouncement.list);
            Assert.Equal(1, mod.LatestAnnouncement.page);
            Assert.Equal(1, mod.LatestAnnouncement.limit);
        }
        finally
        {
            LE_API_Hall.yapiDomain = domain;
        }
    }
}
