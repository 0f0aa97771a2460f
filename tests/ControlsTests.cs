/*
 * Drives the game's touch steering through its own handlers and checks the result on the bus and
 * on CnInputManager's "Horizontal" axis, then checks the panel tweens, the number counter and the
 * bar widgets on nodes built by Scenes. Input goes straight into the handlers: At makes pointer
 * data at an offset from a component's transform position, and Press calls the pointer handlers of
 * a button's EventTriggerListener with null data. StartLevel stores the layout in PlayerPrefs,
 * loads "ingame", starts the engine and waits before any input is sent. Time moves only through
 * Run, so each assertion reads the state after the stated seconds.
 */
using System.Collections.Generic;
using CnControls;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The steering controls of the ingame HUD and the UI widgets.
/// </summary>
public class ControlsTests : GameTest
{
    static PointerEventData At(Component c, float x, float y)
    {
        // The offsets are added to the transform's x and y, so (100, 0) means 100 to the right of
        // the control's position, in the same units.
        return new PointerEventData { position = new Vector2(c.transform.position.x + x, c.transform.position.y + y) };
    }

    static void Press(Button button, bool down)
    {
        // The listener is taken from the button's own object, and the events carry null data
        // because no position is needed.
        EventTriggerListener listener = EventTriggerListener.Get(button.gameObject);
        if (down) listener.OnPointerDown(null); else listener.OnPointerUp(null);
    }

    /// <summary>
    /// The level of the cover's Pro mode with the control layout chosen in the cover's settings,
    /// the engine started so the controls show.
    /// </summary>
    static RCCCarControllerV2 StartLevel(CtrlChoose.CtrlType layout = CtrlChoose.CtrlType.Buttons)
    {
        // The layout is saved before the scene loads, so the level starts with it, as it would
        // after a choice made on the cover.
        PlayerPrefs.SetInt("CtrlType", (int)layout);
        Load("ingame", 1f);
        // The controls show only once the engine runs; the 1.5 s wait lets them appear before the
        // check below.
        CarParkGameRule.single.EngineClicked();
        Run(1.5f);
        Assert.True(CarParkGameRule.single.controlRoot.activeInHierarchy);
        return CarParkGameRule.single.userCar;
    }

    [Fact]
    public void ButtonsJoystickAndWheelSteerTheBus()
    {
        RCCCarControllerV2 bus = StartLevel();
        MobileButtonDirHandle buttons = Find<MobileButtonDirHandle>();
        Assert.Null(Find<SteeringWheel>());
        // Holding the add button for 0.5 s lets the steer reach its full 1; the easing test below
        // gives the rate.
        Press(buttons.addButton, true);
        Run(0.5f);
        Assert.Equal(1f, bus.steerInput);
        Press(buttons.addButton, false);
        Run(0.5f);
        Assert.Equal(0f, bus.steerInput);

        // The curve halves the push at half travel: half left steers a quarter left.
        SensitiveJoystick stick = Find<SensitiveJoystick>();
        stick.SensitivityCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.25f), new Keyframe(1, 1));
        stick.OnDrag(At(stick, -stick.MovementRange / 2, 0));
        Run(0.1f);
        Assert.Equal(-0.25f, bus.steerInput, 3);
        stick.OnPointerUp(null);

        // The pause menu switches to the wheel layout.
        CarParkGameRule.single.ShowPause();
        Run(0.5f);
        // From Buttons the next layout is the wheel; the level takes it up when the pause closes,
        // within 1.5 s.
        Find<CtrlChoose>().ChooseNExtControl();
        CarParkGameRule.single.HidePause();
        Run(1.5f);
        Assert.False(buttons.gameObject.activeSelf);

        // A quarter turn to the left of the 180-degree wheel steers half left.
        SteeringWheel wheel = Find<SteeringWheel>();
        // From (100, 0) to (0, 100) the pointer sweeps 90 degrees around the wheel's position, and
        // 90 / 180 gives the 0.5 of the steer.
        wheel.OnPointerDown(At(wheel, 100, 0));
        wheel.OnDrag(At(wheel, 0, 100));
        Run(0.1f);
        Assert.Equal(90f, wheel.transform.eulerAngles.z, 2);
        Assert.Equal(-0.5f, bus.steerInput, 3);
        wheel.OnPointerUp(null);
        // Once released, the wheel springs back and reaches exactly 0 within 0.5 s.
        Run(0.5f);
        Assert.Equal(0f, bus.steerInput);
    }

    [Fact]
    public void ButtonAxisEasesAtItsSpeedAndTheLastPressedButtonWins()
    {
        StartLevel();
        MobileButtonDirHandle buttons = Find<MobileButtonDirHandle>();
        Press(buttons.addButton, true);
        // Reaching 0.5 in 10/60 s means the axis moves 3 per second toward its target.
        Run(10 / 60f);
        Assert.Equal(0.5f, CnInputManager.GetAxis("Horizontal"), 3);
        // With both buttons held, the later one wins: going from 0.5 to -1 is 1.5, half a second
        // at that speed, which fits in the 0.6 s run.
        Press(buttons.subButton, true);
        Run(0.6f);
        Assert.Equal(-1f, buttons.nowValue);
        // Letting go of sub hands control back to the add button, which is still held: going from
        // -1 to 1 is 2, about 0.67 s, which fits in 0.7 s.
        Press(buttons.subButton, false);
        Run(0.7f);
        Assert.Equal(1f, buttons.nowValue);
        // With nothing held, the axis eases back toward 0 at the same speed and is halfway there
        // after 10/60 s.
        Press(buttons.addButton, false);
        Run(10 / 60f);
        Assert.Equal(0.5f, CnInputManager.GetAxis("Horizontal"), 3);
    }

    [Fact]
    public void WheelClampsToItsMaximumAndSpringsBack()
    {
        StartLevel(CtrlChoose.CtrlType.SteeringWheel);
        SteeringWheel wheel = Find<SteeringWheel>();
        // The drags sweep 90, 180 and 270 degrees, but the wheel stops at its 180 maximum, which
        // reads as full left, -1.
        wheel.OnPointerDown(At(wheel, 100, 0));
        wheel.OnDrag(At(wheel, 0, 100));
        wheel.OnDrag(At(wheel, -100, 0));
        wheel.OnDrag(At(wheel, 0, -100));
        Run(0.1f);
        Assert.Equal(180f, wheel.zAngle);
        Assert.Equal(-1f, CnInputManager.GetAxis("Horizontal"));
        // Held at the clamp, a quarter turn back leaves it at once.
        wheel.OnDrag(At(wheel, -100, 0));
        // The 90 comes from taking the -90 step from the last drag point off the clamped 180;
        // measured from the press point, the angle would still be 180.
        Assert.Equal(90f, wheel.zAngle);
        wheel.OnPointerUp(null);
        // After release the wheel falls from 90 to 42 in 4/60 s, which is 48 degrees.
        Run(4 / 60f);
        Assert.Equal(42f, wheel.zAngle, 2);
        // At that pace the remaining 42 degrees take well under 0.2 s, so the axis is back at 0.
        Run(0.2f);
        Assert.Equal(0f, CnInputManager.GetAxis("Horizontal"));
    }

    static UITween Panel(string name)
    {
        UITween tween = Scenes.Panel(name, null);
        // The tween works on the Content child, so rootTarget is what the show and hide checks
        // below turn on and off.
        tween.rootTarget = Scenes.Node("Content", tween.transform);
        // A shown target alpha of 1 makes the shown state fully opaque, which the alpha checks
        // below expect.
        tween.showTargetAlpha = 1;
        return tween;
    }

    [Fact]
    public void WidgetsShowHideCountAndFill()
    {
        UITween pause = Panel("Pause"), hint = Panel("Hint");
        // With useTweenOverCall set, finishing the Pause show opens the panel named in
        // ShowOverNextIDToPlayer, here Hint.
        pause.useTweenOverCall = true;
        pause.ShowOverNextIDToPlayer = "Hint";
        // Both panels are hidden at once, without a tween, so the Hint check below can only pass
        // through the chaining.
        UITween.SetTweenHide("Pause", "Hint");
        Assert.False(pause.rootTarget.activeSelf);
        UITween.ShowTween("Pause");
        Run(0.1f);
        Assert.True(pause.rootTarget.activeSelf && UITween.GetIsTweening("Pause"));
        // An alpha between 0.3 and 0.7 at 0.1 s fits a fade of about 0.2 s that is half done.
        Assert.InRange(pause.GetCanvasGroup().alpha, 0.3f, 0.7f);
        Run(0.2f);
        Assert.Equal(1f, pause.GetCanvasGroup().alpha);
        Assert.True(hint.isShow && hint.rootTarget.activeSelf);
        // Hiding fades the alpha to 0 and then turns rootTarget off.
        UITween.HideTween("Pause");
        Run(0.3f);
        Assert.False(pause.rootTarget.activeSelf);
        Assert.Equal(0f, pause.GetCanvasGroup().alpha);
        // SetTweenTarget jumps straight to the shown state, with no fade.
        UITween.SetTweenTarget("Pause");
        Assert.True(pause.rootTarget.activeSelf && pause.GetCanvasGroup().alpha == 1f);
        // Both panels that share the id Tip are hidden by one call.
        UITween first = Scenes.Panel("Tip", null, true), second = Scenes.Panel("Tip", null, true);
        UITween.SetTweenHide("Tip");
        Assert.False(first.gameObject.activeSelf || second.gameObject.activeSelf);
        UITween prefab = Scenes.Node("Glow").AddComponent<UITween>(), lamp = Scenes.Add<Image>("Lamp", null).gameObject.AddComponent<UITween>();
        prefab.tweenType = UITween.UITweenType.uiColorGradient;
        prefab.colorGradient.colorKeys = new[] { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.red, 1) };
        prefab.showTargetColorGradient = 1;
        // The prefab's gradient settings are copied onto the lamp, and SetTarget then puts the
        // lamp at point 1 of the white-to-red gradient, which is red.
        UITween.PaterConfigureFromPrefabTween(lamp, prefab);
        lamp.SetTarget();
        Assert.Equal(Color.red, lamp.GetImage().color);

        Text money = Scenes.Label("Money", null);
        money.text = "200";
        TextChangeAnimation count = money.gameObject.AddComponent<TextChangeAnimation>();
        bool ended = false;
        // Counting from 200 to 1000, the halfway value is 600; accepting 560 to 640 at 0.5 s
        // allows a few frames either way around a count that takes about a second.
        count.ChangeNum(1000, () => ended = true);
        Run(0.5f);
        Assert.InRange(int.Parse(money.text), 560, 640);
        Run(0.6f);
        Assert.True(ended && money.text == "1000");
        // The second count starts inside the first count's end callback, so the text ends on the
        // later target, 50, with the "$" prefix.
        count.ChangeNum("$", 100, () => count.ChangeNum("$", 50));
        Run(2.5f);
        Assert.Equal("$50", money.text);

        PropertyDisplayer speed = Scenes.Node("Speed").AddComponent<PropertyDisplayer>();
        speed.currentInfoText = Scenes.Label("Value", speed.transform);
        speed.current = Scenes.Add<ProcessBar>("Bar", speed.transform);
        speed.current.slotImage = speed.current.gameObject.AddComponent<Image>();
        // The format is appended after the value: " / {0}" with a full value of 200 gives "150 /
        // 200".
        speed.trailStr = " / {0}";
        speed.current.soltRectTransform = speed.current.gameObject.AddComponent<RectTransform>();
        speed.current.transform.position = new Vector3(0, 40, 0);
        speed.current.followImg = Scenes.Node("Knob").transform;
        speed.current.soltWidth = 200;
        speed.current.startPosition = new Vector3(-100, 0, 0);
        // The full value is set first; Fill then gives 150 / 200 = 0.75 for the bar.
        PropertyDisplayer.SetFullValue(new List<PropertyDisplayer> { speed }, 200);
        PropertyDisplayer.Fill(new List<PropertyDisplayer> { speed }, 150);
        Run(0.1f);
        Assert.Equal("150 / 200", speed.currentInfoText.text);
        Assert.Equal(0.75f, speed.current.slotImage.fillAmount, 3);
        // The knob sits at the bar position plus startPosition plus the fill times soltWidth along
        // x: 0 - 100 + 0.75 * 200 = 50, at the bar's y of 40.
        Assert.InRange(Vector3.Distance(new Vector3(50, 40, 0), speed.current.followImg.position), 0f, 0.01f);
    }
}
