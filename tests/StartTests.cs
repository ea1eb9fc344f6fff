/*
 * Checks what the scene sets up at start: the frame rate, and the sign-in exchange with the
 * hosting web page.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void TheFrameRateIsCappedAt40()
    {
        // deltaTime is 1/targetFrameRate at a time scale of 1, so start sets a rate of 40.
        Assert.Equal(1f / 40, Time.deltaTime);
    }

    [Fact]
    public void MainAsksThePageForItsApiWhichSignsTheUserIn()
    {
        // Output is captured around a second Play, because ExternalEval prints its script and the
        // constructor's Play ran uncaptured.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Engine.Play("SolarSystemSim", SolarSystemScene.Build);
        Console.SetOut(console);
        Assert.Contains("kongregateUnitySupport.initAPI('MyUnityObject', 'OnKongregateAPILoaded')", output.ToString());
        // The page's answer holds id, name and token split by '|'; "7" becomes the int userId.
        Camera.main.gameObject.SendMessage("OnKongregateAPILoaded", "7|ann|x1");
        Assert.Equal((true, 7, "ann", "x1"), (Orbit().isKongregate, Orbit().userId, Orbit().username, Orbit().gameAuthToken));
        // With two parts the token is never reached.
        Camera.main.gameObject.SendMessage("OnKongregateAPILoaded", "8|bob");
        Assert.Equal((8, "bob", "x1"), (Orbit().userId, Orbit().username, Orbit().gameAuthToken));
    }
}
