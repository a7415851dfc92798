/*
 * Checks the tutorial flow, the camera and UI helper components, and the ad components against
 * platform types whose state the tests set or read back, such as Advertisement, BannerView.loaded,
 * SceneManager.lastLoaded, SystemInfo.deviceModel and Debug.log. Each test builds its objects with
 * Make, advances the clock with Engine.Step or Engine.Run, and compares text, transforms, colours
 * or time. The constructor clears the ad state before every test, so counts such as the two loaded
 * banners start from zero.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Tutorial, camera helpers, UI helpers and ads.</summary>
public class TutorialUiTests : SceneTest
{
    public TutorialUiTests()
    {
        Advertisement.Clear();
        BannerView.loaded.Clear();
    }

    [Fact]
    public void ATutorialBuildShowsTheHintAndStartsTheTipsInTurn()
    {
        var scene = TowerDefenseScene.Build();
        var t = scene.touchspawn;
        // The hint display starts shown; touching down to place the first defense hides it, and
        // the build brings it back with the scroll-bar hint.
        t.tut = true;
        t.display.SetActive(true);
        var tips = t.controlTut = Make("tutorial").AddComponent<controlTut>();
        tips.displayText = t.displaytext;
        tips.startbuttton = Make("start");
        tips.startbuttton.SetActive(false);
        tips.displaybut = t.display;
        tips.timer = 3;
        Engine.Step();
        Engine.Send(scene.control, "ChangeActiveto1");
        var p = ScreenOf(4, 4);
        Touch(TouchPhase.Began, p.x, p.y);
        Assert.False(t.display.activeSelf);
        Touch(TouchPhase.Ended, p.x, p.y);
        Engine.Send(scene.control, "buildIt");
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
        Assert.True(t.display.activeSelf);
        Assert.StartsWith("You can use the black scroll bar", t.displaytext.text);

        // The tips follow at about 1, 7, 10 and 19 s after the build; 3 s after the last, the
        // display hides and the start button appears.
        Engine.Run(1f);
        Assert.StartsWith("Think about tower placements", t.displaytext.text);
        Engine.Run(6f);
        Assert.StartsWith("Second row towers", t.displaytext.text);
        Engine.Run(3f);
        Assert.StartsWith("The radar", t.displaytext.text);
        Engine.Run(9f);
        Assert.StartsWith("Explore and have fun", t.displaytext.text);
        Assert.True(t.display.activeSelf);
        Engine.Run(3f);
        Assert.False(t.display.activeSelf);
        Assert.True(tips.startbuttton.activeSelf);
    }

    [Fact]
    public void TheTutorialLoaderStartsAdsAndLoadsScene1AndTheHintTurnsToVehicles()
    {
        var go = Make("loader");
        var loader = go.AddComponent<tutloader>();
        var hint = go.AddComponent<textchangers>();
        hint.texter = go.AddComponent<Text>();
        hint.timer = 2;
        // Setting lastLoaded to -1 lets the later check of 1 pass only if Loadit loaded scene 1.
        SceneManager.lastLoaded = -1;
        Engine.Step();
        Assert.True(Advertisement.isInitialized);
        loader.Loadit();
        Assert.Equal(1, SceneManager.lastLoaded);
        // With a timer of 2 the hint is still empty at 1.9 s and has changed by 2.1 s.
        Engine.Run(1.9f);
        Assert.Equal("", hint.texter.text);
        Engine.Run(0.2f);
        Assert.Equal("SCROLL DOWN TO VIEW AND SELECT VEHICLES", hint.texter.text);
    }

    /// <summary>
    /// Holds two moved touches for one step; they came from x 100 and 300 and each moved outward by
    /// spread, so their gap grows from 200 by 2 × spread, and a negative spread pinches in.
    /// </summary>
    static void Pinch(float spread)
    {
        Input.SetTouches(
            new Touch { position = new Vector2(100 - spread, 100), deltaPosition = new Vector2(-spread, 0), phase = TouchPhase.Moved },
            new Touch { position = new Vector2(300 + spread, 100), deltaPosition = new Vector2(spread, 0), phase = TouchPhase.Moved });
        Engine.Step();
        Input.SetTouches();
    }

    [Fact]
    public void PinchZoomsTheOrthographicSizeOrTheFieldOfViewWithinItsLimits()
    {
        var cam = TowerDefenseScene.TopCamera();
        cam.orthographic = true;
        var zoom = cam.gameObject.AddComponent<PinchZoom>();
        zoom.orthoZoomSpeed = 0.05f; zoom.zoommin = 2; zoom.zoommax = 10;
        // Widening by 20 at 0.05 a pixel shrinks the size from 5 to 4; spread -80 would give 12
        // and is clamped to 10, and spread 400 is clamped to 2.
        Pinch(10); // fingers 20 further apart
        Assert.Equal(5f - 1f, cam.orthographicSize, 4);
        Pinch(-80);
        Assert.Equal(10f, cam.orthographicSize);
        Pinch(400);
        Assert.Equal(2f, cam.orthographicSize);

        cam.orthographic = false;
        Pinch(10);
        // In perspective the same 20-pixel widening narrows the field of view from 60 to 50.
        Assert.Equal(60f - 10f, cam.fieldOfView, 3);
    }

    [Fact]
    public void CameraHelpersFollowTiltKeepFacingTurnAndResize()
    {
        var cam = Make("cam");
        var soldier = Make("soldier");
        var follow = cam.AddComponent<cameramove>();
        follow.cam = cam.transform; follow.soldier = soldier.transform; follow.mag = 3; follow.leadx = 2;
        var tilt = Make("window").AddComponent<TiltWindow>();
        var parent = Make("tank");
        parent.transform.rotation = Quaternion.Euler(0, 30, 0);
        var ui = Make("healthbar", parent.transform).AddComponent<UIDirectionControl>();
        var turned = Make("turned").AddComponent<turnit>();
        turned.angle = 90;
        var rect = Make("panel").AddComponent<RectTransform>();
        rect.gameObject.AddComponent<changesize>().rt = rect;
        SystemInfo.deviceModel = "iPad8,1";
        Input.mousePosition = new Vector3(Screen.width, Screen.height / 2f, 0);
        // The device model is restored in finally, so later tests see the default even if the step
        // throws.
        try { Engine.Step(); } finally { SystemInfo.deviceModel = "PC"; }

        Assert.Equal(1125f, rect.sizeDelta.x);
        Assert.Equal(new Vector3(1, 0, 0), turned.transform.forward);
        soldier.transform.position = new Vector3(2.9f, 0, 0);
        Engine.Step();
        // With mag 3 the camera stays put at x 2.9, and past 3 it moves to the soldier plus leadx,
        // 3.1 + 2 = 5.1.
        Assert.Equal(0f, cam.transform.position.x);
        soldier.transform.position = new Vector3(3.1f, 0, 0);
        Engine.Step();
        Assert.Equal(5.1f, cam.transform.position.x, 4);

        // The health bar keeps its first rotation of 30 after the parent turns to 90; with the
        // mouse at the right edge and mid height, the tilt settles at 5 degrees of yaw and no
        // pitch.
        parent.transform.rotation = Quaternion.Euler(0, 90, 0);
        Engine.Run(3f);
        Assert.Equal(30f, ui.transform.rotation.eulerAngles.y, 2);
        Assert.Equal(5f, tilt.transform.localRotation.eulerAngles.y, 1);
        Assert.Equal(0f, tilt.transform.localRotation.eulerAngles.x, 1);
    }

    [Fact]
    public void PanelsToggleImagesBlinkSpritesFlashAndLabelsShowPercent()
    {
        var panels = Make("panels").AddComponent<togglepanel>();
        panels.infantry = Make("infantry"); panels.vehicle = Make("vehicle"); panels.powerup = Make("powerup");
        var blink = Make("arrow");
        var image = blink.AddComponent<Image>();
        blink.AddComponent<flashit>();
        var half = Make("half").AddComponent<Image>();
        half.color = new Color(1, 1, 1, 0.5f); // neither 0 nor 1: blinks from 1
        half.gameObject.AddComponent<flashit>();
        var sprite = Make("sprite");
        var rend = sprite.AddComponent<SpriteRenderer>();
        var flasher = sprite.AddComponent<flash>();
        flasher.flashtime1 = 1; flasher.flashtime2 = 0.5f;
        var label = Make("label").AddComponent<Text>();
        label.gameObject.AddComponent<ShowSliderValue>().UpdateLabel(0.456f);
        Assert.Equal("46%", label.text);

        for (int choose = 1; choose <= 3; choose++)
        {
            panels.choose = choose;
            panels.change();
            Assert.Equal(choose == 1, panels.infantry.activeSelf);
            Assert.Equal(choose == 2, panels.vehicle.activeSelf);
            Assert.Equal(choose == 3, panels.powerup.activeSelf);
        }

        // One step turns the opaque image clear and the half-alpha one opaque, and they alternate
        // every 0.5 s; the sprite shows for flashtime1 and then hides for flashtime2.
        Engine.Step();
        Assert.Equal(0f, image.color.a);
        Assert.Equal(1f, half.color.a);
        Engine.Run(0.5f);
        Assert.Equal(1f, image.color.a);
        Assert.Equal(0f, half.color.a);
        Assert.True(rend.enabled);
        Engine.Run(0.5f); // 1.02 s
        Assert.Equal(0f, image.color.a);
        Assert.False(rend.enabled);
        Engine.Run(0.5f);
        Assert.True(rend.enabled);
    }

    [Fact]
    public void ParticleHitsAreLoggedAndHitsOnThePlayerNoted()
    {
        var smoke = Make("smoke").AddComponent<particlecollision>();
        Engine.Step();
        Engine.Send(smoke.gameObject, "OnParticleCollision", Make("player", null, "player"));
        Engine.Send(smoke.gameObject, "OnParticleCollision", Make("rock"));
        // With error lines filtered out, the log holds each collided object, with hit logged after
        // the one tagged player.
        Assert.Equal(new[] { "player (GameObject)", "hit", "rock (GameObject)" }, Debug.log.FindAll(l => !l.StartsWith("Error")));
    }

    [Fact]
    public void AnAdAtStartHoldsTimeInTheFirstSecondAndTimeRunsAgainWhenItEnds()
    {
        var ads = Make("ads").AddComponent<adcontrol>();
        // The ad shown at start holds timeScale at 0, so Time.time stays frozen through 2 s;
        // ending the ad restores 1 and time moves again.
        Make("banner").AddComponent<bannershow>().GoogleBan();
        Engine.Run(0.1f);
        Assert.True(Advertisement.isInitialized);
        Assert.True(Advertisement.isShowing);
        Assert.Equal(0f, Time.timeScale);
        float held = Time.time;
        Engine.Run(2f);
        Assert.Equal(held, Time.time);
        Advertisement.End();
        Engine.Step();
        Assert.Equal(1f, Time.timeScale);
        Engine.Run(1f);
        Assert.True(Time.time > held + 0.9f);

        Assert.Equal(2, BannerView.loaded.Count); // GoogleBan, then Start
        Assert.All(BannerView.loaded, b => Assert.Equal(AdPosition.Top, b.position));
        Assert.All(BannerView.loaded, b => Assert.Same(AdSize.Banner, b.size));
    }
}
