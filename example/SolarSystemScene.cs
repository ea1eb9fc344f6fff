/*
 * Builds in code the scene that Engine.Play loads: a heavy sun, a grid, two inactive particle
 * prefabs and two stereo eye cameras, whose MouseOrbit scripts get identical settings and
 * references to those objects.
 */
using UnityEngine;

// The scene file's part: builds the scene's objects in code, with the values the inspector holds.
public static class SolarSystemScene
{
    public static void Build()
    {
        RenderSettings.haloStrength = 0.3f;
        RenderSettings.skybox = new Material { name = "Skybox" };
        GameObject sun = new GameObject("Sun");
        // Scale 10 gives the sun's collider a radius of 5, the unit JoinTogether measures zones
        // in: a particle 20 units from its centre sits 4 radii out, in the yellow zone.
        sun.transform.localScale = new Vector3(10, 10, 10);
        // Some 10^4 times the heaviest particle: with Magnetic's G, particles spawned 15 to 20 units
        // out with the default force go round it.
        sun.AddComponent<Rigidbody>().mass = 1.5E13f;
        sun.AddComponent<SphereCollider>();
        // Magnetic's pull gives every body an acceleration of 1E-10 x 1.5E13 / r², so 1500 / r²:
        // about 6.67 units/s² at 15 units.
        sun.AddComponent<Magnetic>();
        GameObject grid = new GameObject("Grid") { layer = 9 };
        grid.AddComponent<Renderer>().material = new Material();
        Rigidbody dust = Prefab("Dust", 0.2f), commet = Prefab("Commet", 0.5f);
        // A string used as a style picks the style of that name in GUI.skin, and the stub Button
        // marks captions drawn with the "true" style with " *".
        GUISkin skin = new GUISkin { customStyles = new[] { new GUIStyle { name = "true" }, new GUIStyle { name = "false" } } };
        foreach (string name in new[] { "Main Camera Left", "Main Camera Right" })
        {
            GameObject eye = new GameObject(name);
            eye.AddComponent<Camera>();
            // Only the left eye is tagged, so Camera.main, the population totals JoinTogether
            // keeps, and Program's status and send commands all use the left MouseOrbit.
            if (name == "Main Camera Left")
            {
                eye.tag = "MainCamera";
                eye.AddComponent<AudioSource>();
            }
            eye.AddComponent<StereoController>();
            MouseOrbit orbit = eye.AddComponent<MouseOrbit>();
            orbit.target = orbit.objSun = sun.transform;
            orbit.Dust = dust;
            orbit.Commet = commet;
            orbit.Grid = grid;
            orbit.SkyboxMat = RenderSettings.skybox;
            orbit.GUISKIN = skin;
            orbit.maxParticles = 100;
            orbit.minMass = 0.1f;
            orbit.maxMass = 0.12f;
            orbit.minForce = orbit.tminForce * 1E10f;
            orbit.maxForce = orbit.tmaxForce * 1E10f;
            orbit.settingsWindow = new Rect(10, 10, 330, 374);
            orbit.MenuButtons = new Rect(5, 30, 100, 25);
            orbit.WindowBorder = 10;
            orbit.ExtraSpace = 60;
            orbit.SolaSimInfoWindow = new Rect(10, 10, 330, 500);
            orbit.InfoButtons = new Rect(10, 30, 100, 25);
            orbit.InfoWindowBorder = 10;
            orbit.infoExtraSpace = 60;
        }
    }

    // Prefabs are inactive objects that Instantiate copies.
    static Rigidbody Prefab(string name, float size)
    {
        GameObject prefab = new GameObject(name);
        // Live skips an inactive prefab, so its Magnetic never runs and no search or collision
        // finds it.
        prefab.SetActive(false);
        prefab.transform.localScale = new Vector3(size, size, size);
        prefab.AddComponent<SphereCollider>();
        prefab.AddComponent<Renderer>().material = new Material();
        prefab.AddComponent<Magnetic>();
        prefab.AddComponent<JoinTogether>();
        return prefab.AddComponent<Rigidbody>();
    }
}
