/*
 * Drives small effect, motion, tween, joystick and UI scripts through the in-memory engine and
 * asserts their positions, scales, colours and logs at chosen times. Each test hands Play a
 * builder, which runs when the "Demo" scene loads. Play then steps one frame, so Start has run
 * before the first assertion. Time is advanced with Secs, which counts frames, or Until, which
 * waits for a clock mark, and results are compared within a tolerance through Near. Engine state,
 * PlayerPrefs and static fields outlive a test, and the host turns off parallel test runs, so a
 * test that changes a static restores it.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class HelperScriptTests
{
    /// <summary>
    /// Fresh must come before Scene because Fresh clears the registered builders; H.Start then
    /// loads "Demo" and steps once, so the builder's objects exist and have started before Play
    /// returns.
    /// </summary>
    static void Play(Action build) { H.Fresh(); H.Scene("Demo", build); H.Start("Demo"); }
    /// <summary>
    /// Converts seconds to a frame count at 60 frames a second and rounds it: 0.45 s gives 27
    /// steps, 0.1 s gives 6 and 1.2 s gives 72.
    /// </summary>
    static void Secs(float s) { for (int i = 0; i < Math.Round(s * 60); i++) Engine.Step(); }
    /// <summary>
    /// Steps until the clock reaches t; the 1e-4 slack stops float drift in the summed frame times
    /// from adding one extra frame. If the clock is already past t, nothing is stepped.
    /// </summary>
    static void Until(float t) { while (Time.time < t - 1e-4f) Engine.Step(); }
    /// <summary>
    /// Passes when the straight-line distance between the vectors is under tol, which defaults to
    /// 0.01; the message prints both values so a failure shows how far off the result was.
    /// </summary>
    static void Near(Vector3 want, Vector3 got, float tol = 0.01f) =>
        Assert.True((want - got).magnitude < tol, $"want {want} got {got}");
    /// <summary>
    /// Compares the colours' printed forms, so channels that agree to the printed precision count
    /// as equal even if their floats differ slightly.
    /// </summary>
    static void Near(Color want, Color got) => Assert.Equal(want.ToString(), got.ToString());
    /// <summary>
    /// Builds pointer data with only the screen position filled in.
    /// </summary>
    static PointerEventData At(float x, float y) => new PointerEventData { position = new Vector2(x, y) };

    // 1. particle helpers
    [Fact]
    public void ShurikenDeactivatesOrDestroysOnceItsParticlesDie()
    {
        ParticleSystem keep = null, gone = null;
        Play(() =>
        {
            // OnlyDeactivate makes this effect switch itself off instead of being destroyed, so
            // the test can enable it again and watch a second check.
            keep = H.Obj("Hit").Add<CFX_AutoDestructShuriken>(c => c.OnlyDeactivate = true).GetComponent<ParticleSystem>();
            gone = H.Obj("Smoke").Add<CFX_AutoDestructShuriken>().GetComponent<ParticleSystem>();
        });
        // After 1.2 s the systems are still emitting, so neither effect has acted yet.
        Secs(1.2f);
        Assert.True(keep.gameObject.activeSelf && gone != null);
        // Within 0.45 s of Stop, the first effect is inactive and the second is destroyed; Unity's
        // overloaded == makes the destroyed reference compare equal to null.
        keep.Stop(); gone.Stop(); Secs(0.45f);
        Assert.True(!keep.gameObject.activeSelf && gone == null);
        // A new enable starts a new check, half a second on.
        keep.Play(); keep.gameObject.SetActive(true); keep.Stop(); Secs(0.45f);
        // At 0.45 s after the new enable the check has not fired; by 0.55 s it has. This shows the
        // half-second wait is counted from that enable, not carried over from the earlier one.
        Assert.True(keep.gameObject.activeSelf);
        Secs(0.1f);
        Assert.False(keep.gameObject.activeSelf);
    }

    [Fact]
    public void LoopedEffectStopsAfterItsDurationFromEachEnable()
    {
        GameObject fx = null;
        // effectDuration is 1, so the loop must stop about one second after each enable and turn
        // off the Translate component on the same object.
        Play(() => { fx = H.Obj("Fire"); fx.Add<CFX_Demo_Translate>(); fx.Add<CFX_AutoStopLoopedEffect>(s => s.effectDuration = 1); });
        var ps = fx.GetComponent<ParticleSystem>();
        var move = fx.GetComponent<CFX_Demo_Translate>();
        for (int round = 0; round < 2; round++)
        {
            // At 0.9 s the effect still plays and moves; by 1.05 s both the particles and the
            // mover have stopped.
            Secs(0.9f);
            Assert.True(ps.isPlaying && move.enabled);
            Secs(0.15f);
            Assert.False(ps.isPlaying || move.enabled);
            // Deactivates, restarts playback and the mover, then reactivates, so the next enable
            // starts a fresh one-second countdown for the second round.
            fx.SetActive(false); ps.Play(); move.enabled = true; fx.SetActive(true);
        }
    }

    [Fact]
    public void AutoDestroyAndParticleColour()
    {
        ParticleSystem ps = null, tinted = null;
        Play(() =>
        {
            ps = H.Obj("Burst").Add<ParticleSystem>();
            ps.gameObject.Add<AutoDestroy>();
            // The parent's sprite colour is the one ParticleSystemColor is expected to copy into
            // the child system's start colour.
            var parent = H.Obj("Ball").Add<SpriteRenderer>(r => r.color = new Color(0.2f, 0.4f, 0.6f));
            tinted = H.Obj("Trail", parent.transform).Add<ParticleSystem>();
            tinted.gameObject.Add<ParticleSystemColor>();
        });
        // Checked just after start, so the colour must already be copied during the first frame.
        Near(new Color(0.2f, 0.4f, 0.6f), tinted.main.startColor.color);
        // A system that is still playing after a second is kept.
        Secs(1);
        Assert.True(ps != null);
        // One frame after Stop the stopped system has been destroyed.
        ps.Stop(); Engine.Step();
        Assert.True(ps == null);
    }

    // 2. motion helpers
    [Fact]
    public void AutoRotateTurnsInItsSpaceAndCameraOrbitsWhileRotating()
    {
        Transform self = null, world = null, cam = null;
        var tilt = Quaternion.Euler(0, 0, 90);
        Play(() =>
        {
            // Self and World both turn 90 degrees a second about y and start from the same
            // 90-degree roll, so only the rotation space differs between them.
            self = H.Obj("Self").Add<CFX_AutoRotate>(r => r.rotation = new Vector3(0, 90, 0)).transform;
            world = H.Obj("World").Add<CFX_AutoRotate>(r => { r.rotation = new Vector3(0, 90, 0); r.space = Space.World; }).transform;
            self.rotation = world.rotation = tilt;
            var centre = H.Obj("Centre").transform;
            centre.position = new Vector3(0, 0, 1);
            // The camera orbits a centre at (0,0,1) at 90 degrees a second, starting 10 units away
            // along x and 3 units up.
            cam = H.Obj("Cam").Add<CFX_Demo_RotateCamera>(r => { r.rotationCenter = centre; r.speed = 90; }).transform;
            cam.position = new Vector3(10, 3, 1);
        });
        Until(1);
        // Local space applies the yaw after the tilt (tilt * yaw), while world space applies it
        // before (yaw * tilt); after one second each has turned 90 degrees.
        Assert.True(Quaternion.Angle(tilt * Quaternion.Euler(0, 90, 0), self.rotation) < 0.5f);
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, 90, 0) * tilt, world.rotation) < 0.5f);
        // A quarter turn about y carries the offset (10,3,0) to (0,3,-10), and adding the centre
        // (0,0,1) gives (0,3,-9).
        Near(new Vector3(0, 3, -9), cam.position, 0.05f);
        // rotating is static: while it is false a full second passes with no orbit. It is set back
        // to true because the static outlives this test.
        CFX_Demo_RotateCamera.rotating = false;
        Secs(1);
        CFX_Demo_RotateCamera.rotating = true;
        Near(new Vector3(0, 3, -9), cam.position, 0.05f);
    }

    [Fact]
    public void RandomStartsThenSteadyTranslation()
    {
        // A fixed seed makes the random start direction and the random z drift repeat on every
        // run.
        UnityEngine.Random.InitState(7);
        Transform dir = null, fall = null, bolt = null;
        Play(() =>
        {
            dir = H.Obj("Dir").Add<CFX_Demo_RandomDir>(d => { d.min = new Vector3(10, 20, 30); d.max = new Vector3(20, 40, 50); }).transform;
            fall = H.Obj("Fall").Add<CFX_Demo_RandomDirectionTranslate>(t => { t.speed = 1; t.baseDir = Vector3.right; t.gravity = true; }).transform;
            bolt = H.Obj("Bolt").Add<CFX_Demo_Translate>(d => { d.rotation = Vector3.up; d.speed = 2; }).transform;
        });
        var e = dir.eulerAngles - new Vector3(15, 30, 40);
        // The random angles must fall between min and max: (15,30,40) is the midpoint, and 5, 10
        // and 10 are the half-widths of the three ranges.
        Assert.True(Math.Abs(e.x) <= 5 && Math.Abs(e.y) <= 10 && Math.Abs(e.z) <= 10);
        // The rotation of Vector3.up must only yaw the bolt, leaving pitch and roll at zero.
        Assert.True(bolt.eulerAngles.x < 0.01f && bolt.eulerAngles.z < 0.01f);
        Vector3 p = fall.position, b0 = bolt.position;
        Secs(1);
        // A random direction masked to z, plus baseDir on x and gravity's pull.
        p = fall.position - p;
        // Over one second: x moves by speed 1 times baseDir, y falls by 9.81 from gravity, and z
        // holds the random part, between 0 and 1.
        Assert.True(Math.Abs(p.x - 1) < 0.01f && Math.Abs(p.y + 9.81f) < 0.01f && p.z > 0 && p.z < 1);
        // The bolt travels along its own forward at speed 2, so it covers 2 units in the second.
        Near(bolt.forward * 2, bolt.position - b0);
    }

    [Fact]
    public void CharacterRunsForwardWithNoVerticalSpeed()
    {
        Rigidbody body = null;
        Play(() =>
        {
            // Starts with an upward velocity of 5 so the test can show that vertical speed is
            // removed.
            body = H.Obj("Runner").Add<Rigidbody>(r => r.velocity = new Vector3(0, 5, 0));
            // A 90-degree yaw points forward along +x.
            body.transform.eulerAngles = new Vector3(0, 90, 0);
            body.gameObject.Add<CharacterBehaviour>(c => c.MovingSpeed = 3);
        });
        Secs(1);
        // Velocity becomes MovingSpeed 3 along forward with y at 0, and one second of travel
        // reaches x of about 3.
        Near(new Vector3(3, 0, 0), body.velocity);
        Near(new Vector3(3, 0, 0), body.position, 0.1f);
    }

    [Fact]
    public void LogoPulsesBetweenNinetyPercentAndFull()
    {
        Transform logo = null;
        Play(() => logo = H.Obj("Logo").Add<LogoBehaviour>().transform);
        for (int round = 0; round < 3; round++)
        {
            // min starts above any scale and max below any, so the first sample replaces both.
            float min = 2, max = 0;
            // Each round of 30 frames must span the whole pulse: the x scale has to touch 0.9 and
            // 1 within each window.
            for (int i = 0; i < 30; i++) { Engine.Step(); min = Math.Min(min, logo.localScale.x); max = Math.Max(max, logo.localScale.x); }
            Assert.True(Math.Abs(min - 0.9f) < 0.005f && Math.Abs(max - 1) < 0.005f);
        }
    }

    [Fact]
    public void FlycamTurnsWithTheMouseAndFliesWithTheAxes()
    {
        Transform cam = null;
        Play(() => cam = H.Obj("Flycam").Add<ExtendedFlycam>().transform);
        // Returns how far the camera moved during the given seconds.
        Vector3 Fly(float secs) { var p = cam.position; Secs(secs); return cam.position - p; }
        Engine.SetAxis("Vertical", 1);
        // The vertical axis alone flies 10 units a second forward; Shift triples that to 30.
        Near(new Vector3(0, 0, 10), Fly(1), 0.05f);
        Engine.SetKey(KeyCode.LeftShift, true);
        Near(new Vector3(0, 0, 30), Fly(1), 0.1f);
        Engine.SetKey(KeyCode.LeftShift, false); Engine.SetKey(KeyCode.RightControl, true); Engine.SetKey(KeyCode.E, true);
        // With Right Control held, forward speed drops to a quarter, 2.5, while E moves down 4
        // units a second.
        Near(new Vector3(0, -4, 2.5f), Fly(1), 0.05f);
        Engine.SetKey(KeyCode.RightControl, false); Engine.SetKey(KeyCode.E, false); Engine.SetAxis("Vertical", 0);
        Engine.SetAxis("Horizontal", 1); Engine.SetKey(KeyCode.Q, true);
        // Horizontal strafes 10 along x and Q rises 4 along y.
        Near(new Vector3(10, 4, 0), Fly(1), 0.05f);
        Engine.SetAxis("Horizontal", 0); Engine.SetKey(KeyCode.Q, false);
        // 90 degrees of yaw, then pitch pushed past straight up is held there.
        Engine.SetAxis("Mouse X", 1); Secs(1); Engine.SetAxis("Mouse X", 0);
        Near(Vector3.right, cam.forward);
        // Mouse X at 1 gave 90 degrees in one second, so two seconds of Mouse Y would give 180;
        // forward ending straight up shows pitch is held at the vertical.
        Engine.SetAxis("Mouse Y", 1); Secs(2);
        Near(Vector3.up, cam.forward);
    }

    // 3. tween examples
    [Fact]
    public void BasicsMovesBothCubesAndBackEndlessly()
    {
        Transform a = null, b = null;
        Play(() =>
        {
            a = H.Obj("CubeA").transform; b = H.Obj("CubeB").transform;
            // Cube B starts at (1,0,3), so its expected positions are cube A's plus that offset.
            b.position = new Vector3(1, 0, 3);
            H.Obj("Basics").Add<Basics>(x => { x.cubeA = a; x.cubeB = b; });
        });
        // Each loop lasts 2 s: half-way at +0.5, the (-2,2,0) offset at +1, and back at the start
        // by +2. Until uses the absolute clock, so loop * 2 shifts each mark.
        for (int loop = 0; loop < 3; loop++)
        {
            Until(loop * 2 + 0.5f);
            Near(new Vector3(-1, 1, 0), a.position); Near(new Vector3(0, 1, 3), b.position);
            Until(loop * 2 + 1);
            Near(new Vector3(-2, 2, 0), a.position); Near(new Vector3(-1, 2, 3), b.position);
            Until(loop * 2 + 2);
            Near(Vector3.zero, a.position); Near(new Vector3(1, 0, 3), b.position);
        }
    }

    [Fact]
    public void SequenceRisesTurnsSquashesAndSlidesFourTimesBackAndForth()
    {
        Transform t = null;
        Play(() => { t = H.Obj("Target").transform; H.Obj("Sequences").Add<Sequences>(s => s.target = t); });
        // Checks position, yaw and vertical scale together at each mark; yaw gets a wider
        // tolerance because Euler angles come from a quaternion.
        void Check(float x, float y, float yaw, float scaleY)
        {
            Near(new Vector3(x, y, 0), t.position);
            Near(new Vector3(0, yaw, 0), t.eulerAngles, 0.1f);
            Near(new Vector3(1, scaleY, 1), t.localScale);
        }
        // By 1 s the target has risen to (2,2) and turned to 135 degrees; by 2 s it has slid to x
        // 4 and squashed to 0.2.
        Until(1); Check(2, 2, 135, 1);
        Until(2); Check(4, 2, 135, 0.2f);
        // The return legs end at 4 s and 8 s back at the origin, unturned and unsquashed; at 9 s
        // it is still there.
        Until(4); Check(0, 0, 0, 1);
        Until(6); Check(4, 2, 135, 0.2f);
        Until(9); Check(0, 0, 0, 1);
    }

    // 4. players on the joystick pack
    [Fact]
    public void PlayersFollowTheirJoysticksAndStayStillWithoutInput()
    {
        FixedJoystick fixedStick = null; FloatingJoystick floating = null;
        Transform p2 = null, p3 = null;
        Play(() =>
        {
            T Stick<T>(string name) where T : Joystick
            {
                // Every stick's background sits at (200,200), with the handle as its child.
                var bg = H.Obj(name + " Background").Add<RectTransform>(r => r.position = new Vector3(200, 200, 0));
                return H.Obj(name).Add<T>(j => { j.background = bg; j.handle = H.Obj("Handle", bg.transform).Add<RectTransform>(); });
            }
            fixedStick = Stick<FixedJoystick>("Fixed Joystick");
            floating = Stick<FloatingJoystick>("Floating Joystick");
            p2 = H.Obj("Player2D").Add<Player2DExample>(p => p.joystick = fixedStick).transform;
            p3 = H.Obj("Player3D").Add<Player3DExample>(p => p.joystick = floating).transform;
        });
        // Fixed: a press 50 px right of the background gives input to the right at once. Floating:
        // the press point becomes the stick's centre.
        fixedStick.OnPointerDown(At(250, 200)); floating.OnPointerDown(At(500, 500));
        Secs(0.5f);
        // Half a second of right input moves the 2D player 4 units along x and turns its up toward
        // +x.
        Near(new Vector3(4, 0, 0), p2.position); Near(Vector3.right, p2.up);

        // The fixed drag points straight down from the background, and the floating drag points
        // 200 px up from the press point.
        fixedStick.OnDrag(At(200, 150)); floating.OnDrag(At(500, 700));
        Secs(0.5f);
        Near(new Vector3(4, -4, 0), p2.position); Near(Vector3.down, p2.up); Near(Vector3.forward, p2.forward);
        // The 3D player has moved only during this half-second, along +z (screen up becomes world
        // forward), which shows the first floating press gave no input.
        Near(new Vector3(0, 0, 4), p3.position); Near(Vector3.forward, p3.forward);
        floating.OnDrag(At(300, 500));
        // The fixed stick is released while the floating one now points left.
        fixedStick.OnPointerUp(At(200, 150));
        Secs(0.5f);
        // After release the 2D player holds still, while the 3D player moves 4 along -x and faces
        // left.
        Near(new Vector3(4, -4, 0), p2.position); Near(new Vector3(-4, 0, 4), p3.position); Near(Vector3.left, p3.forward);
        floating.OnPointerUp(At(300, 500));
        Secs(0.5f);
        // Releasing the floating stick also leaves its player in place.
        Near(new Vector3(-4, 0, 4), p3.position); Near(Vector3.left, p3.forward);
    }

    // 5. UI helpers
    [Fact]
    public void TextSpacingShiftsEachGlyphByItsIndex()
    {
        TextSpacing spacing = null;
        Play(() => spacing = H.Obj("Label").Add<TextSpacing>(t => t._textSpacing = 2));
        var vh = new VertexHelper();
        // Twelve vertices form three glyphs of four; i / 4 is the glyph index.
        for (int i = 0; i < 12; i++) vh.AddVert(new UIVertex { position = new Vector3(i % 4, i % 2, 0) });
        spacing.ModifyMesh(vh);
        var v = new UIVertex();
        for (int i = 0; i < 12; i++)
        {
            vh.PopulateUIVertex(ref v, i);
            // Each vertex is shifted in x by spacing times its glyph index; for example, vertex 9
            // is in glyph 2 and moves from x 1 to x 5.
            Near(new Vector3(i % 4 + 2 * (i / 4), i % 2, 0), v.position);
        }
    }

    [Fact]
    public void IndicatorColoursShowsDistanceRotatesAndSwitches()
    {
        LIndicator ind = null; Text text = null;
        Play(() =>
        {
            ind = H.Obj("Indicator").Add<Image>().gameObject.Add<LIndicator>();
            text = H.Obj("Distance", ind.transform).Add<RectTransform>().gameObject.Add<Text>();
        });
        ind.SetImageColor(Color.red); ind.SetDistanceText(12.7f); ind.SetTextRotation(Quaternion.Euler(0, 0, 45));
        Assert.Equal(Color.red, ind.GetComponent<Image>().color);
        // 12.7 is shown as "12 m", so the fraction is cut off, not rounded.
        Assert.Equal("12 m", text.text);
        Assert.Equal(Quaternion.Euler(0, 0, 45), text.transform.rotation);
        ind.SetDistanceText(-0.5f); ind.Activate(false);
        // A negative distance clears the text, and Activate(false) makes Active report false.
        Assert.True(text.text == "" && !ind.Active);
        ind.Activate(true);
        Assert.True(ind.Active);
    }

    [Fact]
    public void ButtonsScaleOnPointerAndMouse()
    {
        ButtonKongzhi k = null; ButtonEffect e = null;
        Play(() => { k = H.Obj("Kongzhi").Add<ButtonKongzhi>(); e = H.Obj("Effect").Add<ButtonEffect>(); });
        // ButtonKongzhi shrinks to 0.9 on pointer enter and returns to 1 on exit.
        k.OnPointerEnter(At(0, 0)); Assert.Equal(Vector3.one * 0.9f, k.transform.localScale);
        k.OnPointerExit(At(0, 0)); Assert.Equal(Vector3.one, k.transform.localScale);
        // The mouse messages are delivered by SendMessage, and each one leaves its own scale:
        // hover 1.2, press 0.8, release back to 1.2, leave 1.
        foreach (var (message, scale) in new[] { ("OnMouseEnter", 1.2f), ("OnMouseDown", 0.8f), ("OnMouseUp", 1.2f), ("OnMouseExit", 1f) })
        {
            e.SendMessage(message);
            Assert.Equal(Vector3.one * scale, e.transform.localScale);
        }
    }

    [Fact]
    public void ButtonEffectPulsesXThenYEveryTwoSeconds()
    {
        Transform t = null;
        Play(() => t = H.Obj("Effect").Add<ButtonEffect>().transform);
        float maxX = 0, maxY = 0;
        // 250 frames cover two full two-second cycles.
        for (int i = 0; i < 250; i++)
        {
            Engine.Step();
            var s = t.localScale;
            float phase = Time.time % 2;
            // One axis always stays at 1: x swells in the first second of each cycle and y in the
            // second.
            Assert.True(s.x == 1 || s.y == 1);
            if (Math.Abs(phase - 0.5f) < 0.05f) Assert.True(s.x > 1.13f);
            if (Math.Abs(phase - 1.5f) < 0.05f) Assert.True(s.y > 1.13f);
            maxX = Math.Max(maxX, s.x); maxY = Math.Max(maxY, s.y);
        }
        // Both axes peak at 1.15.
        Assert.True(Math.Abs(maxX - 1.15f) < 0.001f && Math.Abs(maxY - 1.15f) < 0.001f);
    }

    [Fact]
    public void CantBuyCantPlayAndStarTweens()
    {
        Image buy = null, play = null, star = null;
        // The buy image's starting grey is what it must return to after the red flash.
        var grey = new Color(0.5f, 0.5f, 0.5f);
        Play(() =>
        {
            buy = H.Obj("Buy").Add<Image>(i => i.color = grey);
            buy.gameObject.Add<CantBuyBehaviour>(c => c.cb = Color.red);
            play = H.Obj("Play").Add<Image>(i => i.color = new Color(1, 1, 1, 0));
            play.gameObject.Add<CantPlayBehav>();
            star = H.Obj("Star").Add<Image>(i => i.color = new Color(1, 0, 0, 0));
            star.gameObject.Add<StarsBehaviour>();
        });
        buy.GetComponent<CantBuyBehaviour>().CantBuy(); play.GetComponent<CantPlayBehav>().cantplay(); star.GetComponent<StarsBehaviour>().GrowTrig();
        Secs(0.3f);
        // At 0.3 s the star has grown to 2.8 and faded from transparent red to opaque white.
        Near(Vector3.one * 2.8f, star.transform.localScale); Near(Color.white, star.color);
        Secs(0.2f);
        // At 0.5 s the buy image is fully red and the play image is at alpha 0.4.
        Near(Color.red, buy.color); Assert.Equal(0.4f, play.color.a, 3);
        Secs(0.1f);
        // By 0.6 s the star is back to scale 1.
        Near(Vector3.one, star.transform.localScale);
        Secs(0.9f);
        // By 1.5 s the play image has faded back out, and by 2.5 s the buy image is grey again.
        Assert.Equal(0f, play.color.a, 3);
        Secs(1);
        Near(grey, buy.color);
    }

    // 6. dynamic bone plane
    [Fact]
    public void PlaneColliderKeepsParticlesOnItsSide()
    {
        DynamicBonePlaneCollider floor = null, wall = null;
        Play(() =>
        {
            // The centre is local, so with the object at y 1 the plane lies at y 2.
            floor = H.Obj("Floor").Add<DynamicBonePlaneCollider>(c => c.m_Center = new Vector3(0, 1, 0));
            floor.transform.position = new Vector3(0, 1, 0);
            // With Direction Z under a 90-degree yaw, the plane's normal points along world x;
            // Inside keeps points on the negative side of it.
            wall = H.Obj("Wall").Add<DynamicBonePlaneCollider>(c => { c.m_Direction = DynamicBoneColliderBase.Direction.Z; c.m_Bound = DynamicBoneColliderBase.Bound.Inside; });
            wall.transform.eulerAngles = new Vector3(0, 90, 0);
        });
        Vector3 Hit(DynamicBoneColliderBase c, Vector3 p) { c.Collide(ref p, 0.1f); return p; }
        // A point below the floor is pushed up onto y 2, while a point above it is left alone.
        Near(new Vector3(3, 2, 4), Hit(floor, new Vector3(3, 0, 4)));
        Near(new Vector3(3, 5, 4), Hit(floor, new Vector3(3, 5, 4)));
        // The wall clamps x 3 back to 0 and leaves x -3 untouched.
        Near(new Vector3(0, 5, 4), Hit(wall, new Vector3(3, 5, 4)));
        Near(new Vector3(-3, 5, 4), Hit(wall, new Vector3(-3, 5, 4)));
    }

    // 7. drag steering
    [Fact]
    public void DragOnTheGroundSteersRelativeToThePressHeading()
    {
        Transform player = null;
        Play(() =>
        {
            H.MainCamera().transform.position = new Vector3(0, 10, 0);
            H.Obj("Ground").Add<BoxCollider>(b => b.size = new Vector3(100, 0.1f, 100)).gameObject.layer = 8;
            // The mask selects layer 8, the ground's layer, for the ground ray.
            player = H.Obj("Player").Add<LPlayerMovement>(m => m.myLayer = 1 << 8).transform;
            player.eulerAngles = new Vector3(0, 90, 0);
        });
        // 192 pixels a unit around the screen's centre.
        Vector3 Screen(float x, float z) => new Vector3(540 + 192 * x, 960 + 192 * z, 0);
        // Each step is 0.02 s; the return value is how far the player moved in it.
        Vector3 Step() { var p = player.position; Engine.Step(0.02f); return player.position - p; }
        // Without a press, the player advances 0.1 per step along its +x heading, which is 5 units
        // a second.
        Near(new Vector3(0.1f, 0, 0), Step());
        Engine.Press(Screen(player.position.x, 2));
        // On the frame of the press itself the player does not move, and its heading is still +x.
        Near(Vector3.zero, Step()); Near(Vector3.right, player.forward);
        Near(new Vector3(0.1f, 0, 0), Step());
        // Dragging right turns the heading right of the one held at the press.
        Input.mousePosition = Screen(2, 2);
        // The drag turns the heading to -z, and the player moves along it at once.
        Near(new Vector3(0, 0, -0.1f), Step()); Near(Vector3.back, player.forward);
        Engine.Release();
        // After release the player keeps going on the last heading.
        Near(new Vector3(0, 0, -0.1f), Step());
        // A press on a frame without a physics step still sets where the drag starts.
        Engine.Press(Screen(player.position.x, player.position.z - 2)); Engine.Step(0.002f);
        Input.mousePosition = Screen(player.position.x + 2, player.position.z - 2);
        Step(); Near(Vector3.right, player.forward);
    }

    // 8. tap to dismiss
    [Fact]
    public void TapFadesThenDestroysParentOrSelf()
    {
        var made = new GameObject[4];
        Play(() =>
        {
            for (int i = 0; i < 4; i++)
            {
                // Tips 0 and 1 get parent panels, while tips 2 and 3 stand alone; even indices get
                // destroyAfterTime and odd ones sixdestroyAfterTime.
                var parent = i < 2 ? H.Obj("Panel" + i) : null;
                var go = H.Obj("Tip" + i, parent?.transform);
                go.Add<SpriteRenderer>();
                if (i % 2 == 0) go.Add<destroyAfterTime>(); else go.Add<sixdestroyAfterTime>();
                // Records what each script must destroy: the parent when there is one, otherwise
                // the tip itself.
                made[i] = parent ?? go;
            }
        });
        Secs(1);
        // A second with no tap leaves everything in place.
        Assert.All(made, g => Assert.True(g != null));
        Engine.Press(new Vector3(10, 10, 0)); Secs(0.5f);
        // Half a second after the tap, every sprite is at about half alpha, checked to one decimal
        // place.
        Assert.All(made, g => Assert.Equal(0.5f, g.GetComponentInChildren<SpriteRenderer>().color.a, 1));
        Secs(0.55f);
        // By 1.05 s after the tap, every recorded object is gone.
        Assert.All(made, g => Assert.True(g == null));
    }

    // 9. pointer log and animation event
    [Fact]
    public void PointToEnemyLogsOnlyOffScreenAndAnimationEventLogsOk()
    {
        GameObject enemy = null, ev = null;
        Play(() =>
        {
            H.MainCamera();
            enemy = H.Obj("Enemy"); enemy.Add<PointToenemy>();
            ev = H.Obj("Anim"); ev.Add<AnimationEventText>();
        });
        // While the enemy is at the origin, no line starting with "(" is logged.
        Assert.DoesNotContain(Engine.Log, l => l.StartsWith("("));
        // The log is cleared first, so the indices below count only entries made after the move.
        enemy.transform.position = new Vector3(10, 0, 0); Engine.Log.Clear(); Engine.Step();
        // One frame with the enemy off screen logs exactly one coordinate line.
        Assert.Equal(new[] { "(1.0, 0.5)" }, Engine.Log);
        ev.SendMessage("OnEvent");
        // The animation event adds "OK" after that line.
        Assert.Equal("OK", Engine.Log[1]);
    }
}
