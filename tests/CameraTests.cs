/*
 * Checks the camera script on the left of the two stereo cameras: middle-mouse orbit and its pitch
 * limit, zoom steps and bounds, where the pair sits, and left-click selection by ray. Each test
 * first runs forty frames, then sets Input fields, steps frames and reads MouseOrbit fields.
 */
using UnityEngine;
using Xunit;

public class CameraTests : SceneTest
{
    [Fact]
    public void MiddleMouseOrbitsTheTargetAndStopsThePitchAtTheLimit()
    {
        Frame(40);
        // Button 2 is the middle button; it stays pressed until the Release below, so the Mouse Y
        // frame orbits too.
        Input.Press(2);
        Input.axes["Mouse X"] = 2;
        Frame();
        // One frame at Mouse X 2 is expected to give a yaw of 10 degrees, while the distance to
        // the Sun stays 30 to one decimal.
        Assert.Equal(10f, Orbit().transform.eulerAngles.y, 3);
        Assert.Equal(30f, Vector3.Distance(Orbit().transform.position, Sun.transform.position), 1);
        // A drag far beyond the limit, so the pitch must stop at yMaxLimit rather than follow it.
        Input.axes["Mouse Y"] = -50;
        Frame();
        Input.Release(2);
        Assert.Equal(Orbit().yMaxLimit, Orbit().transform.eulerAngles.x, 3);
    }

    static float Zoom(float axis)
    {
        Input.axes["btZoom"] = axis;
        Frame();
        return Orbit().distance;
    }

    [Fact]
    public void ZoomStepsDependOnDistanceWithinTheBounds()
    {
        Frame(40);
        // From 30, axis 1 adds 4 and axis -2 takes 8 off 34, so near the Sun one unit of axis
        // moves the camera 4.
        Assert.Equal(34f, Zoom(1));
        Assert.Equal(26f, Zoom(-2));
        // Below 30 the Sun ignores zoom and drifts back out.
        Assert.Equal(26.5f, Zoom(-2));
        // On the Grid the Sun's lower limit no longer applies, so smaller distances can be
        // checked.
        Orbit().target = GameObject.Find("Grid").transform;
        Orbit().distance = 5;
        // At 5 one unit takes 0.4 off; at 0.8, below the bound, and at 1000, above it, the
        // distance moves 0.5 back in whatever the axis.
        Assert.Equal(4.6f, Zoom(-1), 4);
        Orbit().distance = 0.8f;
        Assert.Equal(1.3f, Zoom(-1), 4);
        Orbit().distance = 1000;
        Assert.Equal(999.5f, Zoom(0));
    }

    [Fact]
    public void TheStereoPairSitsEitherSideShiftedWithDistance()
    {
        Frame(40);
        // Comparing strings checks the vectors at the precision ToString prints: the left camera
        // at x 0.8, the right one a unit to its left, both at z -30.
        Assert.Equal(new Vector3(0.8f, 0, -30).ToString(), Orbit().transform.position.ToString());
        Assert.Equal(new Vector3(-0.2f, 0, -30).ToString(), Orbit("Main Camera Right").transform.position.ToString());
    }

    /// <summary>
    /// A sphere of scale 2 at the left camera's x of 0.8, so the ray through the screen centre
    /// meets it.
    /// </summary>
    static Transform Body(string name, float z, int layer = 0)
    {
        GameObject body = new GameObject(name) { layer = layer };
        body.transform.position = new Vector3(0.8f, 0, z);
        body.transform.localScale = new Vector3(2, 2, 2);
        body.AddComponent<SphereCollider>();
        return body.transform;
    }

    [Fact]
    public void LeftClickSelectsTheBodyHitSkippingLayer9ThePlaneAndTheTarget()
    {
        Frame(40);
        // At z -20 the plane is nearer the camera at z -30 than the rock at -15.
        Transform plane = Body("Plane", -20), rock = Body("Rock", -15);
        // The centre of the 1024 by 768 screen.
        Input.mousePosition = new Vector3(512, 384, 0);
        Input.Press(0);
        Frame();
        // On layer 0 the plane stops the ray before the rock and is not taken as a target, so the
        // target stays the Sun.
        Assert.Equal("Sun", Orbit().target.name);
        plane.gameObject.layer = 9;
        Frame();
        // On layer 9 the ray passes the plane and reaches the rock.
        Assert.Equal(rock, Orbit().target);
        // Held on the current target, it is not selected again.
        Orbit().JoinTogether = rock;
        Frame(2);
        Input.Release(0);
        Assert.Equal(rock, Orbit().JoinTogether);
        // With the target gone, the camera returns to the Sun at distance 50 within two frames.
        Object.Destroy(rock.gameObject);
        Frame(2);
        Assert.Equal("Sun", Orbit().target.name);
        Assert.Equal(50f, Orbit().distance);
    }
}
