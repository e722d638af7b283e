using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start: Boot's chain on the engine's stand-in.</summary>
public class StartTests
{
    [Fact]
    public void BootAddsItsManagersLoadsTheHotUpdateAssembliesAndOpensTheLogin()
    {
        using (var engine = new TestEngine())
        {
            GameObject boot = StartScene.Load(engine.Dir);
            string[] names = boot.GetComponents<Component>().Select(c => c.GetType().Name).ToArray();
            // Checked first with the engine log as the message, so a missing manager shows where
            // Boot stopped.
            Assert.True(names.Contains("NetworkManager"), string.Join("\n", engine.Log));
            Assert.Contains("ResourceManager", names);
            Assert.Contains("TimerManager", names);
            Assert.Contains("NetworkManager", names);
            Assert.Contains("SocketMgr", names);
            // The hot-update assemblies load over later ticks, so this waits, bounded, until
            // Engine.dll.bytes is logged.
            Assert.True(engine.RunUntil(() => engine.Log.Any(l => l.Contains("Engine.dll.bytes")), 100000), string.Join("\n", engine.Log));
            // Hall's ILCodeMain.DoInit adds the modules and, with app.txt's isQuickStartGame=false,
            // asks UIManager for the login.
            Assert.True(engine.RunUntil(() => engine.Log.Any(l => l.Contains("ILCodeMain::QuickStartGame")), 100000), string.Join("\n", engine.Log));
            Assert.Contains(engine.Log, l => l.Contains("TW_LoginMod Init"));
            // The login dialog must also be registered with UIManager.
            Assert.True(UIManager.instance.TryGetDlgSystem("DlgLogin", out _));
        }
    }
}
