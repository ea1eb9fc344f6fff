/*
 * Checks right-mouse spawning: each held frame adds one dust particle whose mass, speed and water
 * ratio lie within the set bounds, until maxParticles is reached; left and right together give a
 * comet.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpawnTests : SceneTest
{
    [Fact]
    public void RightMouseSpawnsDustWithinTheSetBoundsUpToTheCap()
    {
        MouseOrbit orbit = Orbit();
        Frame(40);
        orbit.maxParticles = 5;
        // Reversed bounds still give a value between them.
        orbit.minMass = 0.2f;
        orbit.maxMass = 0.1f;
        // To the right of the screen centre.
        Input.mousePosition = new Vector3(900, 384, 0);
        Input.Press(1);
        for (int i = 0; i < 5; i++)
        {
            Frame();
            // A push level and square to the line to the Sun, between the set bounds.
            Vector3 velocity = orbit.clone.velocity, toSun = Sun.transform.position - orbit.clone.transform.position;
            // Speed is force over mass: slowest is minForce over the heaviest mass, 0.2E10, and
            // fastest is maxForce over the lightest, 0.1E10, the mass bounds being scaled by 1E10.
            Assert.InRange(velocity.magnitude, orbit.minForce / 0.2E10f, orbit.maxForce / 0.1E10f);
            Assert.Equal(0f, velocity.y);
            // The cosine of the angle between the velocity and the line to the Sun, in the XZ
            // plane, is 0 to four places.
            Assert.Equal(0f, (velocity.x * toSun.x + velocity.z * toSun.z) / velocity.magnitude / toSun.magnitude, 4);
        }
        // Three more held frames past the cap of 5 add nothing.
        Frame(3);
        Input.Release(1);
        Frame();
        Assert.Equal((5, 5), (orbit.cloneInc, orbit.CommetCount));
        foreach (Rigidbody dust in Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>().Where(r => r.name == "Dust(Clone)"))
        {
            Assert.InRange(dust.mass, 0.1E10f, 0.2E10f);
            Assert.InRange(((JoinTogether) dust.GetComponent("JoinTogether")).WaterLandRatio, orbit.MinWaterLandRatio, orbit.MaxWaterLandRatio);
        }
        // Raising the cap to 10 leaves room for one more spawn.
        orbit.maxParticles = 10;
        Input.Press(0);
        Input.Press(1);
        Frame();
        Input.Release(0);
        Input.Release(1);
        Frame();
        // Both buttons for one frame give a comet, counted with the dust as the sixth clone.
        Assert.Equal(("Commet(Clone)", 6), (orbit.clone.name, orbit.cloneInc));
    }
}
