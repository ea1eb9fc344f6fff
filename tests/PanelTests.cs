/*
 * Drives the settings panel as a user would: Key, Click and Slide each set one input and run one
 * frame, Click by button caption and Slide by slider index. GUI.drawn is read as entries of
 * control kind and caption, where the selected tab button ends in " *". Saving is checked across
 * two scenes built by the same builder, and the 3D, background and grid buttons are checked on the
 * cameras and render settings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PanelTests : SceneTest
{
    [Fact]
    public void SpaceCyclesTheGuiAndFFlipsFullscreenOnTheLeftCameraOnly()
    {
        // First press: the help box and the tab row.
        Key("space");
        Assert.Contains("box Help", GUI.drawn);
        Assert.Contains("button Solar System", GUI.drawn);
        // Second press hides the tabs and shows the Stats button.
        Key("space");
        Assert.DoesNotContain("button Solar System", GUI.drawn);
        Assert.Contains("button Stats", GUI.drawn);
        Key("space");
        // Third press leaves only the hint label.
        Assert.Equal(new[] { "label SpaceBar - Toggle GUI \n(Recommended off to save FPS)" }, GUI.drawn);
        // The right camera's counter stays 0, so the presses act on the left camera only.
        Assert.Equal(0, Orbit("Main Camera Right").GUINUMBER);
        Key("f");
        Assert.True(Screen.fullScreen);
    }

    [Fact]
    public void HelpShowsTheLegendAndTheControls()
    {
        Key("space");
        Assert.Contains(GUI.drawn, d => d.Contains("Green Trail = Perfect(+3 Pop)") && d.Contains("Press F for fullscreen"));
    }

    [Fact]
    public void EachTabHighlightsOnlyItselfAndSizesTheWindow()
    {
        Key("space");
        // Each tab caption with the settings window height it gives.
        var heights = new[] { ("Water and Clouds", 464f), ("Spawning Mass", 392f), ("Spawning Force", 440f), ("Sun", 402f), ("Other", 440f), ("Solar System", 374f) };
        foreach (var (tab, height) in heights)
        {
            Click(tab);
            Frame();
            // Exactly one starred button, the one just clicked.
            Assert.Equal(new[] { "button " + tab + " *" }, GUI.drawn.Where(d => d.EndsWith(" *")));
            Assert.Equal(height, Orbit().settingsWindow.height);
            Assert.Equal(tab, Orbit().window);
        }
    }

    [Fact]
    public void SolarSystemSlidersSetTimeScaleHaloVolumeAndAWholeRange()
    {
        Key("space");
        Click("Solar System");
        // Sliders set directly and applied in one frame; indices 1 to 4 are time scale, halo,
        // volume and range.
        GUI.slides[1] = 3;
        GUI.slides[2] = 0.45f;
        GUI.slides[3] = 0.5f;
        GUI.slides[4] = 12.7f;
        Frame();
        Assert.Equal(3f, Time.timeScale);
        Assert.Equal(0.45f, RenderSettings.haloStrength);
        Assert.Equal(0.5f, Orbit().audio.volume);
        // 12.7 gives a Range of 12.
        Assert.Equal(12, Orbit().Range);
    }

    [Fact]
    public void SpawningSlidersSetTheBoundsOfMassForceAndWater()
    {
        Key("space");
        Click("Spawning Mass");
        // Each Slide acts on the tab open at that moment.
        Slide(1, 3);
        Click("Spawning Force");
        Slide(2, -2);
        Click("Water and Clouds");
        Slide(1, 0.1f);
        Frame();
        // Force slider -2 becomes -2E10 for minForce, while mass and water ratio take the slider
        // value as it is.
        Assert.Equal((3f, -2E10f, 0.1f), (Orbit().maxMass, Orbit().minForce, Orbit().MaxWaterLandRatio));
        // A maximum ratio of 0.1 is shown as 90%, that is 100 minus 10.
        Assert.Contains("label Max Percent Water and Clouds: 90%", GUI.drawn);
    }

    [Fact]
    public void SunMassAndSizeAreMultiplesOfTheirValuesAtLoad()
    {
        // Read before any slide, as the base the multiples apply to.
        float mass = Sun.rigidbody.mass;
        Key("space");
        Click("Sun");
        Slide(1, 2);
        Slide(1, 3);
        Slide(2, 2);
        // Mass slider 2 then 3 gives three times the base, not six: each value multiplies the
        // load-time mass, not the current one.
        Assert.Equal(3 * mass, Sun.rigidbody.mass);
        // Size slider 2 gives an x scale of 20.
        Assert.Equal(20f, Sun.transform.localScale.x);
    }

    [Fact]
    public void SavedSettingsLoadInTheirOwnSceneOnly()
    {
        // Galaxy uses the same builder; what is saved for it must not show in SolarSystemSim.
        Engine.Play("Galaxy", SolarSystemScene.Build);
        Key("space");
        Assert.Equal(1f, Time.timeScale);
        // Before any save Galaxy starts with a time scale of 1 and tmaxForce 1.1.
        Assert.Equal(1.1f, Orbit().tmaxForce);
        Click("Sun");
        Slide(1, 2);
        Click("Other");
        Click("Save Settings For Galaxy");
        Application.LoadLevel("SolarSystemSim");
        // LoadLevel swaps the scene at the end of a frame; the second frame lets the new scene
        // run.
        Frame(2);
        Assert.Equal(1f, Orbit().tSunMass);
        Application.LoadLevel("Galaxy");
        Frame(2);
        Assert.Equal(2f, Orbit().tSunMass);
        // The loaded multiplier is applied to the mass as well.
        Assert.Equal(Orbit().BEGINSunMass * 2, Sun.rigidbody.mass);
    }

    /// <summary>
    /// The depth flag of the StereoController on the named camera.
    /// </summary>
    static bool Depth(string camera) => ((StereoController) GameObject.Find(camera).GetComponent("StereoController")).DepthPerception;

    [Fact]
    public void ThreeDViewFlipsDepthPerceptionOnBothCameras()
    {
        Key("space");
        Click("Other");
        // "Normal view" turns depth on for both cameras, relabels the button "View in 3D" and
        // keeps the right camera drawing on the right half of the screen.
        Click("Normal view");
        Frame();
        Assert.True(Depth("Main Camera Left") && Depth("Main Camera Right"));
        Assert.Contains("button View in 3D", GUI.drawn);
        Assert.True(GameObject.Find("Main Camera Right").camera.enabled);
        Assert.Equal(0.5f, GameObject.Find("Main Camera Right").camera.rect.left);
        // The second click turns depth off on both and disables the right camera.
        Click("View in 3D");
        Frame();
        Assert.False(Depth("Main Camera Left") || Depth("Main Camera Right"));
        Assert.False(GameObject.Find("Main Camera Right").camera.enabled);
    }

    [Fact]
    public void BackgroundAndGridToggle()
    {
        Key("space");
        Click("Other");
        // Caption as the button prints it; the first click removes the skybox, the second restores
        // SkyboxMat.
        Click("Toggle Backround");
        Assert.True(RenderSettings.skybox == null);
        Click("Toggle Backround");
        Assert.Equal(Orbit().SkyboxMat, RenderSettings.skybox);
        Click("Toggle Grid");
        Assert.False(GameObject.Find("Grid").renderer.enabled);
    }

    [Fact]
    public void OtherTabSwitchesBetweenTheScenes()
    {
        // The old Sun is kept to show that the scene is torn down on the switch.
        GameObject sun = Sun;
        Key("space");
        Click("Other");
        Click("Galaxy Mode - Beta");
        // The level is swapped at the end of Click's frame, so no extra frame is needed.
        Assert.Equal("Galaxy", Application.loadedLevelName);
        Assert.True(sun == null && Sun != null);
        // The new scene starts with the GUI hidden, so space opens it again.
        Key("space");
        Click("Other");
        Click("Solar System Mode - V1.1");
        Assert.Equal("SolarSystemSim", Application.loadedLevelName);
    }
}
