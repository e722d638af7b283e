using System;
using System.Collections.Generic;
using SelveVia;
using UnityEngine;
using Xunit;

/// <summary>
/// Part 003 (Engine): the SelveVia root, scene, entities, acts, avatar and the day/night switch,
/// run on the engine stand-in's frame loop.
/// </summary>
public class Part003Tests
{
    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            EngineLoop.Tick(StartScene.FrameSeconds);
    }

    [Fact]
    public void DayNightSwitchLerpsTowardNightOverItsTimeThenStops()
    {
        using var engine = new TestEngine();
        var go = new GameObject("DayNight");
        var sw = go.AddComponent<DayNightSwitch>();
        Frames(1);

        sw.Alternate(DayNightSwitch.DayNight.Night, 1f);
        Frames(30);
        Assert.True(sw.m_bEnableLerp);
        Assert.InRange(sw.m_fLerp, 0.45f, 0.55f);

        Frames(40);
        Assert.False(sw.m_bEnableLerp);
        Assert.Equal(1f, sw.m_fLerp);

        // Asking for the state it already moved to starts nothing.
        sw.Alternate(DayNightSwitch.DayNight.Night, 1f);
        Assert.False(sw.m_bEnableLerp);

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
        Assert.InRange(rock.transform.localPosition.y, 4f, 6f);
        Assert.InRange(rock.transform.localScale.x, 1.4f, 1.6f);
    }

    [Theory]
    [InlineData("1.5|2|3", 1.5f, 2f, 3f)]
    [InlineData("1|2", 0f, 0f, 0f)]
    [InlineData("", 0f, 0f, 0f)]
    public void Vector3JasonReadsThreePartsElseZero(string text, float x, float y, float z)
    {
        Assert.Equal(new Vector3(x, y, z), (Vector3)Vector3Jason.DserializeVector3(text));
    }
}
