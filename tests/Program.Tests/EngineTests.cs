using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SelveVia;
using UnityEngine;
using Xunit;

/// <summary>
/// Engine: the SelveVia root, scene, entities, acts, avatar and the day/night switch,
/// run on the engine stand-in's frame loop.
/// </summary>
public class EngineTests
{
    /// <summary>
    /// Every call steps the loop by StartScene.FrameSeconds, and the checks below count on about 60
    /// frames a second: 30 frames are half of a 1 s lerp, and 90 frames are 1.5 s.
    /// </summary>
    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            EngineLoop.Tick(StartScene.FrameSeconds);
    }

    /// <summary>The start scene's Boot object, as Hall's ILCodeMain.DoInit hands it to SkRoot.</summary>
    private static GameObject StartRoot(Action onReady)
    {
        // The scene test takes this ResourceManager back with GetComponent to fill its resource
        // tables.
        var boot = new GameObject("Boot");
        boot.AddComponent<ResourceManager>();
        SkRoot.Start(boot, onReady);
        return boot;
    }

    private const string HitAct = @"{
        ""LifeTime"": 0.5,
        ""ListComponent"": [
            { ""$type"": ""SelveVia.SKActSceneEffect"", ""TriggerTime"": 0.1, ""EffectName"": ""fx_hit"", ""Offset"": ""0|0|2"" }
        ]
    }";

    /// <summary>The act file arrives as the loader hands it over: a TextAsset to the act's load
    /// callback.</summary>
    private static void Deliver(SkEntityAct act, string json)
    {
        // If LoadPlayActFinish is renamed, GetMethod gives null and Invoke throws
        // NullReferenceException, which fails every test that delivers an act.
        typeof(SkEntityAct).GetMethod("LoadPlayActFinish", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(act, new object[] { new TextAsset(json) });
    }

    [Fact]
    public void RootStartsOnceAndLoadsTheScene()
    {
        using var engine = new TestEngine();
        // The scene comes from its asset bundle, as the resource table names it: here a bundle
        // file with nothing in it, since this build has no scene data.
        int mode = AppConst.resourceMode;
        // Saves the four globals that this test changes, so that the finally block can put them
        // back for later tests.
        string resourcesPath = AppConst.resourcesPath, temp = AppConst.tempPath, index = AppConst.ms_FileIndexName;
        AppConst.resourceMode = 1;
        AppConst.ms_FileIndexName = "resourceIndex.txt";
        // Points resources at folders under engine.Dir; the empty scene_hall file written below is
        // the bundle named by the Hall entry.
        AppConst.resourcesPath = Path.Combine(engine.Dir, "Resources") + "/";
        AppConst.tempPath = Path.Combine(engine.Dir, "UseAbInfo") + "/";
        Directory.CreateDirectory(AppConst.resourcesPath);
        File.WriteAllBytes(AppConst.resourcesPath + "scene_hall", new byte[0]);
        try
        {
            int ready = 0;
            bool entered = false;
            // The callback asks for Hall before the tables below are filled, so this test passes
            // only if the scene lookup waits until RunUntil runs frames.
            var boot = StartRoot(() =>
            {
                ready++;
                SkRoot.Scene.OnEnterScene += () => entered = true;
                SkRoot.Scene.LoadScene("Hall");
            });
            var resources = boot.GetComponent<ResourceManager>();
            resources._localizationResNames = new Dictionary<string, string[]>();
            resources._resmap_scene = new Dictionary<string, string[]>
            {
                ["Hall"] = new[] { "Assets/Scenes/Hall.unity", "scene_hall" },
            };
            // ready is already 1, so SkRoot.Start has called onReady before returning.
            Assert.Equal(1, ready);

            // A second start keeps the root it has: the new callback is not called.
            SkRoot.Start(new GameObject("Other"), () => ready++);
            Assert.Equal(1, ready);

            // Assert.True fails if RunUntil gives up before OnEnterScene fires.
            Assert.True(engine.RunUntil(() => entered));
            Assert.True(((SKScene)SkRoot.Scene).IsSceneLoadOk);
            Assert.Equal("Hall", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
        finally
        {
            AppConst.resourceMode = mode;
            AppConst.resourcesPath = resourcesPath;
            AppConst.tempPath = temp;
            AppConst.ms_FileIndexName = index;
        }
    }

    [Fact]
    public void ActorPlaysAnActThatSpawnsItsEffectThenEnds()
    {
        using var engine = new TestEngine();
        StartRoot(() => { });
        // The HERO type id gives an actor that carries a move component even before Load.
        var actor = ((IxsaRaScene)SkRoot.Scene).AddActor((int)EActorType.HERO);
        Assert.NotNull(((SKActorEntity)actor).GetComponent<SkEntityMoveComponent>());
        actor.Load();
        Assert.Equal(ResStatus.OK, actor.ResStatus);
        // Position and rotation are set before the act runs, so the effect's offset is taken from
        // this pose.
        actor.Position = new Vector3(5, 0, 0);
        actor.Rotation = Quaternion.Euler(0, 90, 0);

        bool finished = false;
        // PlayAct returns at once with an act whose file has not arrived yet; Deliver supplies
        // HitAct.
        var act = (SkEntityAct)((Entity)actor).PlayAct("hit", () => finished = true);
        Assert.Equal("hit", act.ActName);
        Deliver(act, HitAct);
        Assert.Equal(1, act.GetComponentCount());

        // 60 is a frame limit; the effect is due at TriggerTime 0.1 s, about 6 frames.
        Assert.True(engine.RunUntil(() => GameObject.Find("fx_hit") != null, 60));
        // The offset turns with the actor: 2 ahead of an actor facing +x.
        Vector3 at = GameObject.Find("fx_hit").transform.position;
        // Offset 0|0|2 is local +z; Euler(0, 90, 0) turns +z into +x, so x is 5 + 2 = 7 and z
        // stays 0, to three decimals.
        Assert.Equal(7f, at.x, 3);
        Assert.Equal(0f, at.z, 3);

        // LifeTime 0.5 s, about 30 frames, ends the act and calls its finish callback.
        Assert.True(engine.RunUntil(() => finished, 120));
        // The condition never holds, so this only runs two more frames, giving the engine time to
        // remove the effect after the act ends.
        engine.RunUntil(() => false, 2);
        Assert.Null(GameObject.Find("fx_hit"));
    }

    [Fact]
    public void ActorHidesAndShowsItsPartsByBindPoint()
    {
        using var engine = new TestEngine();
        StartRoot(() => { });
        var actor = SkRoot.Scene.AddActor(string.Empty);
        actor.Load();
        var hat = new GameObject("Hat");
        // The part is a direct child whose name matches the one passed to HideParts.
        hat.transform.SetParent(actor.GameObject.transform);

        // The empty name and the unknown part show that such entries are passed over without
        // throwing and without touching Hat.
        actor.HideParts(new List<string> { "Hat", "", "NoSuchPart" });
        Assert.False(hat.activeSelf);
        actor.ShowParts(new List<string> { "Hat" });
        Assert.True(hat.activeSelf);
    }

    [Fact]
    public void ActLifeTimeCapsItsComponentsAndABadFileLeavesAnEmptyAct()
    {
        using var engine = new TestEngine();
        StartRoot(() => { });
        var actor = SkRoot.Scene.AddActor(string.Empty);
        actor.Load();

        var act = (SkEntityAct)((Entity)actor).PlayAct("capped");
        Deliver(act, @"{ ""LifeTime"": 2, ""ListComponent"": [
            { ""$type"": ""SelveVia.SKActAnimator"", ""LocalLifeTime"": 0 },
            { ""$type"": ""SelveVia.SKActAnimator"", ""LocalLifeTime"": 3 },
            { ""$type"": ""SelveVia.SKActAnimator"", ""LocalLifeTime"": 1.5 } ] }");
        // LifeTime 2 bounds every component: LocalLifeTime 0 becomes 2, 3 is cut to 2, and 1.5
        // stays 1.5.
        Assert.Equal(new[] { 2f, 2f, 1.5f }, new[] { 0, 1, 2 }.Select(i => act.GetComponent(i).LocalLifeTime));

        var bad = (SkEntityAct)((Entity)actor).PlayAct("bad");
        // An unknown $type leaves the act with no components instead of throwing.
        Deliver(bad, @"{ ""ListComponent"": [ { ""$type"": ""SelveVia.NoSuchAct"" } ] }");
        Assert.Equal(0, bad.GetComponentCount());
    }

    [Fact]
    public void MakeUpTintsOnlyTheFaceMaterialCopiesAndUnknownEffectsThrow()
    {
        using var engine = new TestEngine();
        var head = new GameObject("Head");
        var renderer = head.AddComponent<Renderer>();
        var face = new Material(Shader.Find("Char")) { name = "Face_01" };
        var hair = new Material(Shader.Find("Char")) { name = "Hair_01" };
        renderer.sharedMaterials = new[] { face, hair };
        var controller = head.AddComponent<RenderEffectController>();

        // Before Init there are no materials, so nothing starts.
        controller.StartEffect(ERenderEffect.MakeUp, EAvatarPartType.HEAD, EMakeUpType.FACE, Color.red);
        // The shared face material is still white, which shows that nothing was tinted.
        Assert.Equal(Color.white, renderer.sharedMaterials[0].GetColor("_Tint"));

        controller.Init(new List<Renderer> { renderer }, EAvatarPartType.HEAD);
        controller.StartEffect(ERenderEffect.MakeUp, EAvatarPartType.HEAD, EMakeUpType.FACE, Color.red);
        // materials gives the renderer's own copies: the face copy turns red, the hair copy stays
        // white, and the shared face material checked next stays white, so only the copy was
        // tinted.
        Material[] mats = renderer.materials;
        Assert.Equal(Color.red, mats[0].GetColor("_Tint"));
        Assert.Equal(Color.white, mats[1].GetColor("_Tint"));
        Assert.Equal(Color.white, face.GetColor("_Tint"));

        // RedRim is not handled for the head and throws instead of being ignored.
        Assert.Throws<ArgumentOutOfRangeException>(() =>
            controller.StartEffect(ERenderEffect.RedRim, EAvatarPartType.HEAD));
    }

    [Fact]
    public void DestroyedEntityRefusesRenameAndLoadAndLayerStaysInRange()
    {
        using var engine = new TestEngine();
        StartRoot(() => { });
        var entity = SkRoot.Scene.AddEntity("prop");
        var e = (Entity)entity;
        e.Layer = 12;
        // 32 lies outside Unity's 0 to 31 layers, so the entity keeps 12, and its GameObject's
        // layer agrees.
        e.Layer = 32;
        Assert.Equal(12, e.Layer);
        Assert.Equal(12, entity.GameObject.layer);

        SkRoot.Scene.DelEntity(entity);
        Assert.Equal(ResStatus.DESTROYED, entity.ResStatus);
        // Assert.Throws needs exactly Exception, so a subclass thrown by a destroyed entity would
        // fail these checks.
        Assert.Throws<Exception>(() => entity.Name = "other");
        Assert.Throws<Exception>(() => entity.Load());
    }

    [Fact]
    public void DayNightSwitchLerpsTowardNightOverItsTimeThenStops()
    {
        using var engine = new TestEngine();
        var go = new GameObject("DayNight");
        var sw = go.AddComponent<DayNightSwitch>();
        // One frame runs first so that the new component has been updated once before Alternate is
        // called.
        Frames(1);

        sw.Alternate(DayNightSwitch.DayNight.Night, 1f);
        Frames(30);
        Assert.True(sw.m_bEnableLerp);
        // 30 frames into a 1 s lerp is about halfway, so m_fLerp falls between 0.45 and 0.55.
        Assert.InRange(sw.m_fLerp, 0.45f, 0.55f);

        // About 70 frames in all pass the 60 of 1 s, so the lerp stops with m_fLerp held at
        // exactly 1.
        Frames(40);
        Assert.False(sw.m_bEnableLerp);
        Assert.Equal(1f, sw.m_fLerp);

        // Asking for the state it already moved to starts nothing.
        sw.Alternate(DayNightSwitch.DayNight.Night, 1f);
        Assert.False(sw.m_bEnableLerp);

        // A 0.5 s lerp, about 30 frames, ends within 40 frames back at day, 0.
        sw.Alternate(DayNightSwitch.DayNight.Day, 0.5f);
        Frames(40);
        Assert.Equal(0f, sw.m_fLerp);
    }

    [Fact]
    public void DayNightControllerMovesARendererBetweenItsDayAndNightPose()
    {
        using var engine = new TestEngine();
        var go = new GameObject("DayNight");
        var sw = go.AddComponent<DayNightSwitch>();
        var rock = new GameObject("Rock");
        rock.transform.SetParent(go.transform);
        var renderer = rock.AddComponent<Renderer>();
        renderer.sharedMaterial = new Material(Shader.Find("Env"));
        // The day pose is at the origin with scale 1; the night pose is at y 10 with scale 2.
        var data = new UnlitDataToLerp(renderer)
        {
            m_DayTRS = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one),
            m_NightTRS = Matrix4x4.TRS(new Vector3(0, 10, 0), Quaternion.identity, Vector3.one * 2),
        };
        sw.m_arrUnlitData = new List<UnlitDataToLerp> { data };
        var controller = go.AddComponent<DayNightController>();
        controller.m_fSpeed = 1f;
        controller.m_fStay = 0f;

        // With no stay the controller runs a triangle wave of period 2 s: at 1.5 s it is halfway
        // back toward day.
        Frames(90);
        // Halfway gives y 0 + 0.5 × 10 = 5 and scale 1 + 0.5 × (2 − 1) = 1.5; the ranges allow for
        // frame rounding.
        Assert.InRange(rock.transform.localPosition.y, 4f, 6f);
        Assert.InRange(rock.transform.localScale.x, 1.4f, 1.6f);
    }

    [Theory]
    [InlineData("1.5|2|3", 1.5f, 2f, 3f)]
    [InlineData("1|2", 0f, 0f, 0f)]
    public void Vector3JasonReadsThreePartsElseZero(string text, float x, float y, float z)
    {
        // Text with only two parts yields the zero vector instead of an exception.
        Assert.Equal(new Vector3(x, y, z), (Vector3)Vector3Jason.DserializeVector3(text));
    }

    [Fact]
    public void DayNightSwitchTurnsToDayAgainAfterAnInstantNight()
    {
        using var engine = new TestEngine();
        var sw = new GameObject("DayNight").AddComponent<DayNightSwitch>();
        Frames(1);

        sw.Alternate(DayNightSwitch.DayNight.Day, 0.5f);
        Frames(40);
        // With no time given the switch jumps to night: m_fLerp is 1 with no frame run.
        sw.Alternate(DayNightSwitch.DayNight.Night);
        Assert.Equal(1f, sw.m_fLerp);

        // The timed switch back to day starts from the night it is in.
        sw.Alternate(DayNightSwitch.DayNight.Day, 0.5f);
        // The lerp starts even though a night was just set without one.
        Assert.True(sw.m_bEnableLerp);
        Frames(40);
        Assert.Equal(0f, sw.m_fLerp);
    }

    [Fact]
    public void SpeedFollowEffectEndsOnReachingItsTarget()
    {
        using var engine = new TestEngine();
        StartRoot(() => { });
        var actor = SkRoot.Scene.AddActor(string.Empty);
        actor.Load();
        var target = new GameObject("Target");
        target.transform.position = new Vector3(3, 0, 0);
        var move = ((Entity)actor).AddComponent<SKEntityEffectMove>();
        move.EffectMoveType = SKEntityEffectMove.EEffectMoveType.MOVE_BY_SPEED_FOLLOW;
        move.EndTrans = target.transform;
        // At speed 10 the target 3 units away takes about 0.3 s, roughly 18 frames, which is well
        // inside the limit of 60.
        move.Speed = 10f;
        move.EffectName = "fx_hit";
        move.StartMove();
        // StartMove creates the effect object at once, before any frame runs.
        Assert.NotNull(GameObject.Find("fx_hit"));

        Assert.True(engine.RunUntil(() => GameObject.Find("fx_hit") == null, 60));
    }

    [Fact]
    public void ActorMovingStraightToAHigherPointReachesIt()
    {
        using var engine = new TestEngine();
        StartRoot(() => { });
        var actor = (SKActorEntity)((IxsaRaScene)SkRoot.Scene).AddActor((int)EActorType.HERO);
        actor.Load();

        actor.GetComponent<SkEntityMoveComponent>().MoveStraight(new Vector3(4, 2, 0), 4f);
        // 90 frames are 1.5 s; the y check shows that the actor rises to the target's height 2
        // instead of moving only in the ground plane.
        Frames(90);
        Assert.Equal(4f, actor.Position.x, 3);
        Assert.Equal(2f, actor.Position.y, 3);
    }
}
