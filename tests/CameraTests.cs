using UnityEngine;
using Xunit;

public class CameraTests : SceneTest
{
    [Fact]
    public void MiddleMouseOrbitsTheTargetAndStopsThePitchAtTheLimit()
    {
        Frame(40);
        Input.Press(2);
        Input.axes["Mouse X"] = 2;
        Frame();
        Assert.Equal(10f, Orbit().transform.eulerAngles.y, 3);
        Assert.Equal(30f, Vector3.Distance(Orbit().transform.position, Sun.transform.position), 1);
        Input.axes["Mouse Y"] = -50;
        Frame();
        Input.Release(2);
        Assert.Equal(Orbit().yMaxLimit, Orbit().transform.eulerAngles.x, 3);
    }
}
