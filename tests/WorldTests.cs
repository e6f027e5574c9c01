/*
 * Drives scripted game components through a simulated engine host and checks their results frame
 * by frame. Each test resets the host, builds objects with the Scene helpers, then alternates
 * input calls (Press, SetAxis, Click) with time advances (Step in single frames, Run in seconds).
 * Step appears to advance 1/60 s per frame, since later Run calls subtract counted frames over 60
 * to land on whole seconds. The static helpers only assemble objects; all behaviour comes from the
 * components they attach.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
    /// <summary>
    /// Builds a tagged trigger zone at height 1.1, the same height Bart is moved to later, so
    /// walking him to x puts him inside it; the script is attached by its type name.
    /// </summary>
    static GameObject Zone(string name, float x, string script)
    {
        GameObject go = Scene.Obj(name);
        go.tag = "HeroTrigger";
        go.transform.position = new Vector3(x, 1.1f, 0);
        go.Add<BoxCollider2D>().isTrigger = true;
        go.AddComponent(script);
        return go;
    }

    /// <summary>
    /// A bare transform used only as a waypoint for movers and elevators.
    /// </summary>
    static Transform Point(float x, float y)
    {
        Transform t = Scene.Obj("Point").transform;
        t.position = new Vector3(x, y, 0);
        return t;
    }

    /// <summary>
    /// The elevator starts on its first point; a kinematic body with a slider joint is what the
    /// elevator script moves along the listed points.
    /// </summary>
    static S_Elevator Elevator(string name, float speed, params Transform[] points)
    {
        GameObject go = Scene.Obj(name);
        go.transform.position = points[0].position;
        go.Add<Rigidbody2D>().isKinematic = true;
        go.Add<SliderJoint2D>();
        S_Elevator e = go.Add<S_Elevator>();
        e.speed = speed;
        e.elevatorPoint = points;
        return e;
    }

    // Bart takes the hovercraft with X and the stick moves it, X gives it back; X at the
    // elevator trigger makes him swing, and after the delay each listed elevator goes to its next
    // point and stops there, a fast one too.
    [Fact]
    public void HovercraftAndElevatorsAnswerBartsX()
    {
        EngineHost.Reset();
        // Marks how many log entries exist now, so the final check counts only errors raised by
        // this test.
        int log = Debug.s_log.Count;
        Level.Build();
        Scene.Trigger<S_HeroTrigger>(Level.Bart.gameObject);
        S_HovercraftTrigger seat = Zone("HovercraftTrigger", -2.5f, "S_HovercraftTrigger").GetComponent<S_HovercraftTrigger>();
        GameObject body = Scene.Obj("Hovercraft");
        body.transform.position = new Vector3(-2.5f, 5, 0);
        seat.connectedPart = body.Add<S_HovercraftBody>();
        S_ElevatorTrigger lever = Zone("ElevatorTrigger", 20, "S_ElevatorTrigger").GetComponent<S_ElevatorTrigger>();
        S_Elevator lift = Elevator("Lift", 0.1f, Point(30, 0), Point(30, 5));
        S_Elevator loop = Elevator("Loop", 0.2f, Point(40, 0), Point(44, 0), Point(44, 4));
        S_Elevator fast = Elevator("Fast", 1, Point(50, 0), Point(50, 5.5f));
        lever.m_elevator = new[] { lift.gameObject, loop.gameObject, fast.gameObject };
        // A few frames let every component start before the first input.
        EngineHost.Step(3);

        EngineHost.Press("X_0");
        EngineHost.Step(3);
        Assert.Equal(e_playerStatus.ITEM_CONTROL, Level.Bart.getStatus());
        Assert.Equal(true, Level.Bart.GetComponent<Animator>().m_parameters["Control"]);
        Vector3 bart = Level.Bart.transform.position;
        EngineHost.SetAxis("L_XAxis_0", 1f);
        EngineHost.Step(10);
        EngineHost.SetAxis("L_XAxis_0", 0f);
        EngineHost.Step(3);
        // The body started at x -2.5, so ending at -0.5 means the stick moved it a net 2 units.
        Assert.Equal(-0.5f, body.transform.position.x, 0.001f);
        // Bart himself must not move while the stick steers the hovercraft.
        Assert.Equal(bart, Level.Bart.transform.position);
        EngineHost.Press("X_0");
        EngineHost.Step(3);
        Assert.Equal(e_playerStatus.MOVING, Level.Bart.getStatus());

        // Moving through x 10 first takes Bart out of the hovercraft zone before he enters the
        // elevator zone at x 20; two frames each let enter and exit register.
        Level.Bart.transform.position = new Vector3(10, 1.1f, 0);
        EngineHost.Step(2);
        Level.Bart.transform.position = new Vector3(20, 1.1f, 0);
        EngineHost.Step(2);
        EngineHost.Press("X_0");
        EngineHost.Run(0.5f);
        Assert.Equal(e_playerStatus.ACTION, Level.Bart.getStatus());
        Assert.Contains("Action", Level.Bart.GetComponent<Animator>().m_triggers);
        // At 0.5 s the delay has not yet passed, so the lift is still on its first point.
        Assert.Equal(new Vector3(30, 0, 0), lift.transform.position);
        EngineHost.Run(1.8f);
        Assert.Equal(new Vector3(30, 5, 0), lift.transform.position);
        // The three-point elevator reaches only its second point.
        Assert.Equal(new Vector3(44, 0, 0), loop.transform.position);
        Assert.Equal(new Vector3(50, 5.5f, 0), fast.transform.position);
        EngineHost.Run(1f);
        // A further second shows it stays there rather than going on to the third point.
        Assert.Equal(new Vector3(44, 0, 0), loop.transform.position);
        Assert.Equal(0, Scene.Errors(log));
    }

    // S_MovingObject turns at each point and loops, or without isRotate runs back to its
    // first point; S_PointTravel runs down, left and back up to the origin at 2 units/s; a
    // horizontal S_MovingCloud drifts to its next point, then starts again from the first,
    // keeping its own height.
    [Fact]
    public void MoversFollowTheirPoints()
    {
        EngineHost.Reset();
        S_MovingObject mover = Scene.Obj("Mover").Add<S_MovingObject>();
        mover.movingSpeed = 0.5f;
        // At 0.5 units per frame, 4 frames cover the 2 units to the second point and 4 more reach
        // the third.
        mover.movingPoints = new[] { Point(0, 0), Point(2, 0), Point(2, 2) };
        S_MovingObject back = Scene.Obj("Back").Add<S_MovingObject>();
        back.isRotate = false;
        back.movingSpeed = 0.5f;
        back.movingPoints = new[] { Point(0, 0), Point(1, 0), Point(2, 0) };
        Transform travel = Scene.Obj("Travel").transform;
        travel.gameObject.Add<S_PointTravel>();
        GameObject cloudGo = Scene.Obj("Cloud");
        cloudGo.transform.position = new Vector3(0, 5, 0);
        S_MovingCloud cloud = cloudGo.Add<S_MovingCloud>();
        cloud.movingSpeed = 0.25f;
        cloud.movingPoints = new[] { Point(0, 3), Point(4, 3) };

        EngineHost.Step(4);
        Assert.Equal(new Vector3(2, 0, 0), mover.transform.position);
        // The cloud's x follows the point at 0.25 per frame (4 frames give x 1), while y stays at
        // its own 5, not the points' 3.
        Assert.Equal(new Vector3(1, 5, 0), cloudGo.transform.position);
        EngineHost.Step(4);
        Assert.Equal(new Vector3(2, 2, 0), mover.transform.position);
        // Reaching the last point wraps the index to 0, so the mover heads back to the origin.
        Assert.Equal(0, mover.currentPoint);
        Assert.Equal(Vector3.zero, back.transform.position);
        EngineHost.Step(6);
        Assert.True(Vector3.Distance(Vector3.zero, mover.transform.position) < 0.25f);
        // Six more frames carry it about 3 of the 2.83 units back and past the origin, and the
        // index moves on to 1.
        Assert.Equal(1, mover.currentPoint);
        EngineHost.Step(2);
        // After 16 frames in all the cloud has started again from the first point's x.
        Assert.Equal(new Vector3(0, 5, 0), cloudGo.transform.position);

        // The 16 frames already run are subtracted so total time reaches exactly 10 s; at 2
        // units/s that is 20 units straight down.
        EngineHost.Run(10 - 16 / 60f);
        Assert.Equal(0f, travel.position.x);
        Assert.Equal(-20f, travel.position.y, 0.01f);
        EngineHost.Run(20);
        // At 30 s the traveller has covered 60 units: 45.5 down and 14.5 left.
        Assert.Equal(-45.5f, travel.position.y);
        Assert.Equal(-14.5f, travel.position.x, 0.1f);
        EngineHost.Run(40);
        Assert.Equal(0f, travel.position.x);
        Assert.Equal(-8.4f, travel.position.y, 0.2f);
    }

    // PlayMusic and S_MusicManager.CrossFade put the new track on the idle source and fade it
    // in while the playing one fades out and then stops.
    [Fact]
    public void MusicCrossFadesBetweenTheTwoSources()
    {
        EngineHost.Reset();
        S_GameManager gm = Scene.Obj("GameManager").Add<S_GameManager>();
        gm.currentGameStatus = e_gameStatus.IN_GAME;
        CrossFade(gm.PlayMusic, gm.as1, gm.as2);
        S_MusicManager mm = Scene.Obj("MusicManager").Add<S_MusicManager>();
        CrossFade(mm.CrossFade, mm.as1, mm.as2);
    }

    static void CrossFade(Action<AudioClip, float> play, AudioSource as1, AudioSource as2)
    {
        AudioClip first = new AudioClip(), second = new AudioClip();
        EngineHost.Step();
        // The first clip fades in over 0.5 s, so after a full second its source is at volume 1.
        play(first, 0.5f);
        EngineHost.Run(1f);
        Assert.Same(first, as1.clip);
        Assert.Equal(1f, as1.volume);
        play(second, 1f);
        // Halfway through the 1 s fade the two sources should meet near 0.5, with the old one
        // still playing.
        EngineHost.Run(0.5f);
        Assert.Same(second, as2.clip);
        Assert.True(Math.Abs(as2.volume - 0.5f) < 0.05f && Math.Abs(as1.volume - 0.5f) < 0.05f && as1.isPlaying);
        EngineHost.Run(0.6f);
        Assert.True(as2.volume == 1f && as1.volume == 0f && !as1.isPlaying);
        // The first source is idle again, so the next track goes back onto it and starts playing
        // at once.
        play(first, 0.5f);
        Assert.True(as1.isPlaying);
    }

    // S_FadeIn holds its start colour, then lerps to the end colour; S_GUIFlash pulses its
    // alpha while flashing and rests when stopped; S_DynamicLight swings the spot angle between
    // its bounds; the render setters give the sorting layer and order at Start.
    [Fact]
    public void EffectsFadeFlashFlickerAndSort()
    {
        EngineHost.Reset();
        GameObject title = Scene.Obj("Title");
        title.Add<MeshRenderer>();
        title.Add<S_FadeIn>().endColor = Color.white;
        GameObject alarm = Scene.Obj("Alarm");
        SpriteRenderer sprite = alarm.Add<SpriteRenderer>();
        S_GUIFlash flash = alarm.Add<S_GUIFlash>();
        GameObject lamp = Scene.Obj("Lamp");
        Light light = lamp.Add<Light>();
        S_DynamicLight dyn = lamp.Add<S_DynamicLight>();
        dyn.startAngle = 20;
        dyn.endAngle = 60;
        GameObject sign = Scene.Obj("Sign");
        MeshRenderer mesh = sign.Add<MeshRenderer>();
        S_MeshRenderSet meshSet = sign.Add<S_MeshRenderSet>();
        meshSet.renderLayer = e_spriteRenderLayer.FOREGROUND;
        meshSet.orderInLayer = 3;
        GameObject dust = Scene.Obj("Dust");
        ParticleRenderer particles = dust.Add<ParticleRenderer>();
        S_ParticleRenderSet particleSet = dust.Add<S_ParticleRenderSet>();
        particleSet.renderLayer = e_spriteRenderLayer.BACKGROUND;
        particleSet.orderInLayer = -2;

        flash.StartFlash();
        // Each tracker starts beyond its possible range so the first sample replaces it.
        float low = 1f, rest = 0f, angleMin = 90f, angleMax = 0f;
        for (int i = 1; i <= 150; i++)
        {
            EngineHost.Step();
            if (i == 40)
            {
                // By frame 40 the flash has dipped to near zero alpha and risen back above 0.5,
                // and the title still shows its clear black start colour.
                Assert.True(low <= 0.1f && sprite.color.a > 0.5f);
                Assert.Equal(new Color(0, 0, 0, 0), title.renderer.material.color);
                flash.StopFlash();
                // The alpha at stop is what the sprite must keep for the remaining frames.
                rest = sprite.color.a;
            }
            low = Math.Min(low, sprite.color.a);
            angleMin = Math.Min(angleMin, light.spotAngle);
            angleMax = Math.Max(angleMax, light.spotAngle);
        }
        Assert.Equal(rest, sprite.color.a);
        // The spot angle must never go below 20 and must reach 60 exactly.
        Assert.True(angleMin >= 20f && angleMax == 60f);
        // The enum values map to these sorting layer names when the setters run.
        Assert.Equal("ForeGround", mesh.sortingLayerName);
        Assert.Equal(3, mesh.sortingOrder);
        Assert.Equal("BackGround", particles.sortingLayerName);
        Assert.Equal(-2, particles.sortingOrder);
        // This brings total time to 3.5 s, where the fade from clear black to white is half done,
        // so red and alpha are both 0.5.
        EngineHost.Run(3.5f - 150 / 60f);
        Color half = title.renderer.material.color;
        Assert.Equal(0.5f, half.r, 0.01f);
        Assert.Equal(0.5f, half.a, 0.01f);
        EngineHost.Run(4f);
        // By 7.5 s the colour has reached white.
        Assert.True(title.renderer.material.color.g > 0.99f);
    }

    // SampleInfo draws its two labels and the link button; a click opens the URL.
    [Fact]
    public void SampleInfoDrawsLabelsAndOpensLink()
    {
        EngineHost.Reset();
        Scene.Obj("SampleInfo").Add<SampleInfo>();
        EngineHost.Step();
        // Labels are recorded in the order they are drawn.
        Assert.StartsWith("iTween can spin", EngineHost.Labels[0]);
        Assert.StartsWith("iTween works with C#", EngineHost.Labels[1]);
        Assert.Empty(EngineHost.OpenedUrls);
        EngineHost.Click("http://itween.pixelplacement.com");
        // The click is handled on the next frame, which records the opened address once.
        EngineHost.Step();
        Assert.Equal(new[] { "http://itween.pixelplacement.com" }, EngineHost.OpenedUrls);
    }
}
