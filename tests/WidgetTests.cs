// UI widgets, called as their slider, button or click would.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class WidgetTests : HostTest
{
    /// <summary>
    /// Each call builds a fresh GameObject named after the type and attaches T to it, so no two
    /// tests share a widget.
    /// </summary>
    static T Widget<T>() where T : Component, new() => new GameObject(typeof(T).Name).AddComponent<T>();

    [Fact]
    public void ActiveStateToggler_FlipsItsObject()
    {
        var toggler = Widget<ActiveStateToggler>();
        // A new GameObject starts active, so the first toggle deactivates it and the second
        // reactivates it.
        toggler.ToggleActive();
        Assert.False(toggler.gameObject.activeSelf);
        toggler.ToggleActive();
        Assert.True(toggler.gameObject.activeSelf);
    }

    [Fact]
    public void ApplicationManager_Quits() => Assert.Contains("Application.Quit", Output(Widget<ApplicationManager>().Quit));

    [Fact]
    public void ChangeColor_SetsAChannelOfTheRendererElseTheLight_AndAClickAnOpaqueColour()
    {
        var onRenderer = Widget<ChangeColor>();
        Material material = onRenderer.gameObject.AddComponent<Renderer>().material;
        onRenderer.SetRed(0.2f);
        onRenderer.SetBlue(0.4f);
        // The test expects the channels that are not set, and alpha, to stay at 1.
        Assert.Equal(new Color(0.2f, 1, 0.4f, 1), material.color);
        var onLight = Widget<ChangeColor>();
        onLight.gameObject.AddComponent<Light>();
        onLight.SetGreen(0.3f);
        Assert.Equal(new Color(1, 0.3f, 1, 1), onLight.GetComponent<Light>().color);
        // Alpha is cleared first so the click's effect on it can be seen.
        material.color = new Color(0, 0, 0, 0);
        onRenderer.OnPointerClick(new PointerEventData());
        Assert.Equal(1, material.color.a);
    }

    [Fact]
    public void ShowSliderValue_WritesTheRoundedPercent()
    {
        var label = Widget<Text>();
        label.gameObject.AddComponent<ShowSliderValue>().UpdateLabel(0.456f);
        // 0.456 is 45.6 percent, which rounds to 46.
        Assert.Equal("46%", label.text);
    }

    [Theory]
    [InlineData(600, 2.5)]
    [InlineData(5000, 5)]
    public void TiltWindow_TurnsTowardTheMouse_NoFurtherThanItsRange(float mouseX, double degrees)
    {
        var window = Widget<TiltWindow>();
        Input.mousePosition = new Vector3(mouseX, 300, 0);
        Run(10);
        Quaternion turn = window.transform.localRotation;
        // For a turn about y alone, y is sin(θ/2), so 2·asin(y) recovers the angle in degrees; at
        // 5000 the angle stops at 5.
        Assert.Equal(degrees, 2 * Math.Asin(turn.y) * 180 / Math.PI, 2);
        Assert.Equal(0, turn.x, 5);
    }

    [Fact]
    public void FinishParticle_AnyHitSetsX()
    {
        var particles = Widget<finishParticleScript>();
        // SendMessage calls OnParticleCollision by name, as a particle hit would.
        particles.gameObject.SendMessage("OnParticleCollision", new GameObject("Spark"));
        Assert.True(particles.x);
    }
}
