/*
 * Plays dialog lines and camera moves on the built level by stepping the engine host and pressing
 * pad buttons. It then checks the dialog box text, hero status and facing, and the camera's point
 * of interest and position. The dialog test jumps with SetDialogNum and PlayNextDialog to lines
 * that carry actions. The camera test shakes, zooms and splits the view through direct calls on
 * the camera and game manager. Each test notes the log count at its start and asserts that no
 * errors were logged after it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DialogCameraTests
{
    /// <summary>
    /// A press followed by two steps is enough to finish or advance one line.
    /// </summary>
    static void A() { EngineHost.Press("A_0"); EngineHost.Step(2); }

    static string Text(string box) { return GameObject.Find(box).GetComponent<TextMesh>().text; }

    // A trigger plays Clu's line letter by letter, both heroes stop and face each other and the
    // camera goes to the speaker; A completes a line and B on the next frame types the next one
    // whole; the instruct image ends the run. A line with a forced facing turns Clu; action 12
    // starts the countdown; a tutor image stops time; the falling wall's trigger drops it, plays
    // its effect and the next line.
    [Fact]
    public void TriggerPlaysLinesActionsAndTutorImage()
    {
        EngineHost.Reset();
        int log = Debug.s_log.Count;
        Level.Build(true);
        foreach (string n in new[] { "Instruct1", "Instruct5", "Instruct7" }) Scene.Obj(n);
        Scene.Obj("Tutor6").Add<SpriteRenderer>();
        GameObject trigger = Scene.Obj("DialogTrigger");
        trigger.transform.position = new Vector3(4, 1.1f, 0);
        trigger.Add<BoxCollider2D>().isTrigger = true;
        trigger.Add<S_DialogTrigger>();
        EngineHost.Step(2);

        EngineHost.SetAxis("L_XAxis_0", 1f);
        // The hero walks right until the trigger is destroyed; the limit of 300 frames ends the
        // loop if it never is.
        for (int i = 0; i < 300 && trigger != null; i++) EngineHost.Step();
        EngineHost.SetAxis("L_XAxis_0", 0f);
        Assert.True(trigger == null);
        // After six frames only part of the line is typed. The call checks that the full line
        // starts with the shown text, which is 1 to 5 characters long.
        EngineHost.Step(6);
        Assert.StartsWith(Text("CluDialogBox"), "Where are we\ngrandpa?");
        Assert.InRange(Text("CluDialogBox").Length, 1, 5);
        Assert.Equal(e_playerStatus.IN_DIALOG, Level.Bart.heroStatus);
        Assert.Equal(e_playerStatus.IN_DIALOG, Level.Clu.heroStatus);
        Assert.True(Level.Bart.facingRight);
        Assert.False(Level.Clu.facingRight);
        Assert.Same(Level.Clu.gameObject, Level.Camera.GetPoi());
        EngineHost.Press("A_0");
        EngineHost.Step();
        Assert.Equal("Where are we\ngrandpa?", Text("CluDialogBox"));
        // After B and 4 s, Clu's box keeps his finished line, Bart's shows his next line whole,
        // and the camera has moved to Bart.
        EngineHost.Press("B_0");
        EngineHost.Run(4f);
        Assert.Equal("Where are we\ngrandpa?", Text("CluDialogBox"));
        Assert.Equal("This is Crater Forest,\nan ancient place\nfossilized centuries\nlong ago.", Text("BartDialogBox"));
        Assert.Same(Level.Bart.gameObject, Level.Camera.GetPoi());
        // Six more A presses run through the rest of the lines. Both heroes then move again, the
        // camera returns to player 0, and Instruct1 sits under InstructImage.
        for (int i = 0; i < 6; i++) A();
        Assert.Equal(e_playerStatus.MOVING, Level.Bart.heroStatus);
        Assert.Equal(e_playerStatus.MOVING, Level.Clu.heroStatus);
        Assert.Same(Level.GM.player[0].gameObject, Level.Camera.GetPoi());
        Assert.Equal("InstructImage", GameObject.Find("Instruct1").transform.parent.name);

        Level.DialogM.SetDialogNum(22);
        Level.DialogM.PlayNextDialog();
        Assert.True(Level.Clu.facingRight);
        A();
        A();
        Assert.True(Level.Clu.actionControll);
        Assert.Equal(e_playerStatus.MOVING, Level.Clu.heroStatus);

        Level.DialogM.SetDialogNum(47);
        Level.DialogM.PlayNextDialog();
        A();
        Assert.False(Level.EnemyM.GetComponent<S_EnemyLevel>().startCount);
        A();
        Assert.True(Level.EnemyM.GetComponent<S_EnemyLevel>().startCount);
        // The tutor image is the only child of the middle anchor. After 1.2 s it has faded in and
        // time is stopped.
        GameObject tutor = GameObject.Find("Anchor(MiddleCenter)").transform.Cast<Transform>().Single().gameObject;
        EngineHost.Run(1.2f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(tutor.GetComponent<SpriteRenderer>().color.a > 0.9f);
        // A dismisses the image: time runs again, the image is destroyed and Instruct7 is shown.
        A();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(tutor == null);
        Assert.Equal("InstructImage", GameObject.Find("Instruct7").transform.parent.name);
        Assert.Equal(e_playerStatus.MOVING, Level.Bart.heroStatus);

        GameObject wall = Scene.Obj("FallingWall");
        wall.Add<Rigidbody2D>().isKinematic = true;
        Scene.Obj("Dust", wall.transform).Add<AudioSource>().clip = new AudioClip();
        GameObject drop = Scene.Obj("WallTrigger");
        // The trigger is placed on Bart, so he is inside it as soon as it exists; the wall stays
        // kinematic until then.
        drop.transform.position = Level.Bart.transform.position;
        drop.Add<BoxCollider2D>().isTrigger = true;
        drop.Add<S_DialogObjectTrigger1>().num = 1;
        // Resetting the dialog index makes the trigger's line come from the start of the list, so
        // Bart's box shows the Crater Forest line again.
        Level.DialogM.SetDialogNum(0);
        EngineHost.Run(0.3f);
        Assert.False(wall.rigidbody2D.isKinematic);
        Assert.True(wall.GetComponentInChildren<AudioSource>().isPlaying);
        Assert.StartsWith(Text("BartDialogBox"), "This is Crater Forest");
        Assert.Equal(0, Scene.Errors(log));
    }

    // The camera eases after its target above its lower bound, shakes and settles, zooms to a
    // target and back and then plays the next line; far-apart heroes split the screen (the right
    // camera on the right hero), close ones join it; split mode turned off gives the screen back
    // and turned on splits it again; an anchor sits at its GUICamera viewport point.
    [Fact]
    public void CameraFollowsShakesZoomsAndSplits()
    {
        EngineHost.Reset();
        int log = Debug.s_log.Count;
        Level.Build();
        // The lower bound of 3 is where the camera's height settles after 3 s.
        Level.Camera.minCameraHeight = 3;
        GameObject[] split = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // The split cameras start disabled as children of the main camera; in split mode one
            // is unparented and both follow a hero.
            split[i] = Scene.Obj("SplitCamera" + i, Level.Camera.transform);
            split[i].Add<Camera>().enabled = false;
            split[i].Add<S_SubCamera>();
        }
        GameObject middle = Scene.Obj("HerosMiddlePoint");
        middle.Add<S_HeroMiddlePoint>().enabled = false;
        GameObject gui = Scene.Obj("GUICamera");
        gui.transform.position = new Vector3(100, 50, -10);
        gui.Add<Camera>();
        GameObject anchor = Scene.Obj("Anchor");
        anchor.Add<S_CameraAnchor>();

        Transform cam = Level.Camera.transform;
        EngineHost.Step(2);
        // With the GUI camera at (100, 50, -10), the anchor lands at (100, 54.5, -1): on the
        // camera's x, 4.5 above its centre.
        Assert.Equal(new Vector3(100, 54.5f, -1), anchor.transform.position);
        // After two steps x lies between -2.4 and -0.1, so the camera is still easing; after 3 s
        // it reaches -2.5.
        Assert.InRange(cam.position.x, -2.4f, -0.1f);
        EngineHost.Run(3f);
        Assert.Equal(-2.5f, cam.position.x, 2);
        Assert.Equal(3f, cam.position.y);

        Level.Camera.DoShake();
        EngineHost.Step();
        // The shake moves the camera off its rest point (-2.5, 3, -10), and within 3 s it settles
        // back to within 0.01 of it.
        Assert.NotEqual(new Vector3(-2.5f, 3, -10), cam.position);
        EngineHost.Run(3f);
        Assert.True(Vector3.Distance(new Vector3(-2.5f, 3, -10), cam.position) < 0.01f);

        GameObject target = Scene.Obj("Target");
        target.transform.position = new Vector3(27.5f, 3, 0);
        // The zoom toward x = 27.5 reaches between 10 and 20 after 1 s and within half a unit
        // after 2 s, with z kept at -10 and Bart still free to move. In the 2.1 s that follow, the
        // camera returns to -2.5 and the next line plays.
        Level.Camera.ZoomInTarget(target.transform, 1f, true);
        EngineHost.Run(1f);
        Assert.InRange(cam.position.x, 10f, 20f);
        EngineHost.Run(1f);
        Assert.InRange(cam.position.x, 27f, 27.5f);
        Assert.Equal(-10f, cam.position.z);
        Assert.Equal(e_playerStatus.MOVING, Level.Bart.heroStatus);
        EngineHost.Run(2.1f);
        Assert.Equal(-2.5f, cam.position.x, 1);
        Assert.Equal(e_playerStatus.IN_DIALOG, Level.Bart.heroStatus);
        Assert.StartsWith(Text("BartDialogBox"), "TEST_Dialog2");
        A();
        A();
        Assert.Equal(e_playerStatus.MOVING, Level.Bart.heroStatus);

        Level.GM.SetSplitCamera();
        Level.Clu.transform.position = new Vector3(20, 1.1f, 0);
        EngineHost.Run(3f);
        // The middle point is the heroes' average: Bart at -2.5 and Clu at 20 give (20 + -2.5) / 2
        // = 8.75.
        Assert.Equal(new Vector3(8.75f, 1.1f, 0), middle.transform.position);
        Assert.False(Level.Camera.camera.enabled);
        Assert.True(split[0].camera.enabled && split[1].camera.enabled);
        // In split mode the first split camera is detached and follows Clu at 20, while the second
        // follows Bart at -2.5.
        Assert.Null(split[0].transform.parent);
        Assert.Equal(20f, split[0].transform.position.x, 1);
        Assert.Equal(-2.5f, split[1].transform.position.x, 1);
        // Once Clu is close again, one step is enough to join the view and put the split camera
        // back under the main one.
        Level.Clu.transform.position = new Vector3(0, 1.1f, 0);
        EngineHost.Step();
        Assert.True(Level.Camera.camera.enabled);
        Assert.False(split[0].camera.enabled || split[1].camera.enabled);
        Assert.Same(cam, split[0].transform.parent);
        Level.Clu.transform.position = new Vector3(20, 1.1f, 0);
        EngineHost.Step();
        // Turning split mode off gives the view back at once even with the heroes apart. Turning
        // it on again splits it after one step.
        Level.GM.SetSplitCamera();
        Assert.True(Level.Camera.camera.enabled);
        Level.GM.SetSplitCamera();
        EngineHost.Step();
        Assert.False(Level.Camera.camera.enabled);
        Assert.Equal(0, Scene.Errors(log));
    }
}
