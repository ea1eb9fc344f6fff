/*
 * Places Dust particles at chosen points, mostly with the Sun's Magnetic component off, steps
 * frames, and checks velocities, populations, joins and the Stats text against worked numbers.
 */
using UnityEngine;
using Xunit;

// Gravity, population and joining, and the Stats panel that shows them.
public class WorldTests : SceneTest
{
    static Rigidbody Particle(float x, float z, float mass = 1E9f)
    {
        // The Dust prefab at (x, 0, z); the default mass 1E9 shows as 0.1 teragram in the stats.
        Rigidbody particle = (Rigidbody) Object.Instantiate(Orbit().Dust, new Vector3(x, 0, z), Quaternion.identity);
        particle.mass = mass;
        return particle;
    }

    static JoinTogether People(Rigidbody particle) => (JoinTogether) particle.GetComponent("JoinTogether");

    // Keeps particles where they are put.
    static void StillSun() => ((Behaviour) Sun.GetComponent("Magnetic")).enabled = false;

    [Fact]
    public void TheSunPullsAParticleAtRest()
    {
        Rigidbody particle = Particle(20, 0);
        Frame();
        // One frame of pull: 1E-10 times the Sun's mass over r² = 20² = 400, times a 1/40 s step,
        // toward -x; the particle's mass cancels.
        Assert.Equal(-1E-10f * Sun.rigidbody.mass / 400 / 40, particle.velocity.x, 4);
    }

    [Fact]
    public void PopulationChangesOnceASecondByZoneAndNeedsLandAndWater()
    {
        StillSun();
        // Each case: x distance, water ratio, population before, population after one update, zone
        // colour.
        var cases = new[] { (10f, 0.5f, 3, 0, Color.red), (20f, 0.5f, 0, 1, Color.yellow), (30f, 0.5f, 0, 3, Color.green), (30f, 0.9f, 0, 0, Color.green), (50f, 0.5f, 0, 1, Color.blue), (70f, 0.1f, 10, 5, Color.white) };
        JoinTogether[] people = new JoinTogether[cases.Length];
        for (int i = 0; i < cases.Length; i++)
        {
            // Each particle at its own z, 2 apart.
            people[i] = People(Particle(cases[i].Item1, 2 * i));
            people[i].WaterLandRatio = cases[i].Item2;
            people[i].Population = cases[i].Item3;
        }
        // 41 frames of 1/40 s are just over one second, so one population update has run.
        Frame(41);
        for (int i = 0; i < cases.Length; i++)
        {
            // Red at 10 loses 3, yellow at 20 and blue at 50 gain 1, green at 30 gains 3 but not
            // at ratio 0.9, white at 70 with ratio 0.1 goes from 10 to 5.
            Assert.Equal(cases[i].Item4, people[i].Population);
            Assert.Equal(cases[i].Item5, people[i].renderer.material.color);
        }
        // totalPop sums the changes, not the populations, since those were set directly: 1+3+1-3-5
        // = -3.
        Assert.Equal(1 + 3 + 1 - 3 - 5, Orbit().totalPop);
    }

    [Fact]
    public void TouchingParticlesJoinAndTheSunSwallowsThem()
    {
        StillSun();
        // heavy and light start 0.1 apart and touch; fallen at 5 is close enough for the Sun to
        // swallow it.
        Rigidbody heavy = Particle(30, 0, 2), light = Particle(30.1f, 0, 1), fallen = Particle(5, 0);
        heavy.velocity = new Vector3(1, 0, 0);
        light.velocity = new Vector3(-2, 0, 0);
        People(heavy).Population = 4;
        People(light).Population = 3;
        People(fallen).Population = 6;
        Orbit().totalPop = 13;
        Frame(2);
        Assert.True(light == null && fallen == null);
        // Joined mass 2 + 1 = 3 and population 4 + 3 = 7.
        Assert.Equal((3f, 7), (heavy.mass, People(heavy).Population));
        // Momentum 2×1 + 1×(-2) = 0, so the joined body stops.
        Assert.Equal(0f, heavy.velocity.x, 4);
        // Two removed, light and fallen; fallen's 6 leaves totalPop at 13 - 6 = 7.
        Assert.Equal((2, 7), (MouseOrbit.CommetRemoved, Orbit().totalPop));
    }

    [Fact]
    public void StatsOfTheSunShowMassPopulationCountsAndLifeTime()
    {
        Key("space");
        Click("Stats");
        // Counters set directly so the text is known.
        Orbit().totalPop = 12;
        Orbit().cloneInc = 3;
        MouseOrbit.CommetRemoved = 1;
        Time.time += 3725;
        Frame();
        // Remaining is 3 spawned minus 1 destroyed, out of 100; 3725 s is 1 h 2 min 5 s.
        Assert.Contains("label Type : Sun\nMass(Gt) : 1.5E+13\nSolar system Population = 12 million\n\nSpawned Particles: 3\nDestroyed Particles: 1\nRemaining Particles: 2/100\nSolar System's life time: 01:02:05", GUI.drawn);
    }

    [Fact]
    public void StatsOfAParticleShowItAndItsButtonsSteerIt()
    {
        StillSun();
        Frame(40);
        // In line with the left camera's centre ray at x 0.8, between the camera and the Sun.
        Rigidbody particle = Particle(0.8f, -20);
        particle.velocity = new Vector3(2, 0, 0);
        People(particle).Population = 7;
        Input.mousePosition = new Vector3(512, 384, 0);
        Input.Press(0);
        // The held left button is taken in the frame in which space opens the GUI, selecting the
        // particle.
        Key("space");
        Input.Release(0);
        Click("Stats");
        Frame();
        Time.time += 5;
        Frame();
        // Speed 2 shows as 200 km/s and mass 1E9 as 0.1 teragram; the life time is the frames run
        // so far plus the five seconds added.
        Assert.Contains(GUI.drawn, d => d.StartsWith("label Type: Particle\nName: Dust(Clone)\nSpeed : 200 km/s\nParticle Mass(teragram) : 0.1\nPlanet Population = 7 million") && d.EndsWith("life time: 00:00:06\n"));
        Slide(1, 2);
        Click("Increase Target Speed");
        // Increase takes 2 to 2.05, and Decrease brings it back.
        Assert.Equal(2.05f, particle.velocity.magnitude, 4);
        Click("Decrease Target Speed");
        Assert.Equal(2f, particle.velocity.magnitude, 4);
        Click("Push Target To Sun");
        // From z -20 the Sun lies toward +z, so this push adds positive z and the push away
        // removes it again.
        Assert.True(particle.velocity.z > 0);
        Click("Push Target Away From Sun");
        Assert.Equal(0f, particle.velocity.z, 4);
    }
}
