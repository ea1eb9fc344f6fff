/*
 * Drives a stereo orbit camera for a gravity sandbox. The camera named Main Camera Left also runs
 * the settings and info panels, target picking and particle spawning. Update handles input:
 * selection, cycling GUINUMBER through 0 to 2, fullscreen and spawning. It also keeps CommetCount
 * equal to spawned minus removed, and LateUpdate then places the camera around target at distance.
 * OnGUI reads and writes the same fields the spawner uses, so slider changes to mass, force, range
 * and water ratio shape the next SpawnObject call. Start restores the per-level settings that the
 * Other panel saves to PlayerPrefs, and it needs objSun assigned with a Rigidbody.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[AddComponentMenu("Camera-Control/Mouse Orbit")]
public partial class MouseOrbit : MonoBehaviour
{
    /// <summary>
    /// The body the camera orbits and the Stats panel describes. Update falls back to objSun when
    /// it is null, and selectTarget replaces it on a left-click hit.
    /// </summary>
    public Transform target;

    /// <summary>
    /// The sun. Start records its Rigidbody mass and scale as the base that the Sun sliders
    /// multiply, and each spawn push is aimed relative to its position.
    /// </summary>
    public Transform objSun;

    /// <summary>
    /// Orbit radius, and also the depth along the mouse ray at which SpawnObject places particles.
    /// LateUpdate holds it between about 1 (30 when orbiting the sun) and 900.
    /// </summary>
    public float distance = 10f;

    /// <summary>
    /// Time.time at Awake, held as object, so the Stats panel subtracts it through late-bound
    /// operator calls.
    /// </summary>
    private object startTime;

    private string textTime;

    private int hour;

    private int minutes;

    private int seconds;

    private int fraction;

    /// <summary>
    /// Whole seconds since Awake, refreshed only while the Stats panel is drawn and a target
    /// exists.
    /// </summary>
    private int guiTime;

    public Transform CommetParent;

    public float updateInterval;

    public float timeLeft;

    public float xSpeed = 250f;

    public float ySpeed = 120f;

    private int i;

    private int sunDistance;

    public int yMinLimit = -20;

    public int yMaxLimit = 80;

    private Vector3 randomDirectionNew;

    private int randomDirection;

    private float x;

    private float y;

    public GameObject currentDetonator;

    private int _currentExpIdx = 6;

    private bool buttonClicked;

    private GameObject[] detonatorPrefabs;

    public float timeScale = 1f;

    public int maxParticles;

    private object _guiRect;

    /// <summary>
    /// Label of the 3D toggle button, rewritten every frame from ourView.
    /// </summary>
    public string view = "3D view";

    public bool ourView;

    public GameObject Obj1;

    public GameObject Obj2;

    public float TrailTimeC = 30;

    public Rigidbody Projectile;

    public Rigidbody Dust;

    public Rigidbody Commet;

    public Rigidbody Planet;

    public Rigidbody Sun;

    public Transform Root;

    /// <summary>
    /// Power is what the Stats push buttons apply. TPower is the slider value copied into it each
    /// frame, and it is the one saved to PlayerPrefs.
    /// </summary>
    public float Power = 1;

    public float TPower = 1;

    /// <summary>
    /// minForce and maxForce are impulse bounds equal to tminForce and tmaxForce times 1e10 once
    /// recalculated, so 0.9 gives 9e9.
    /// </summary>
    public float minForce;

    public float maxForce;

    /// <summary>
    /// Mass bounds as slider values from 0.001 to 5; SpawnObject multiplies the drawn value by
    /// 1e10.
    /// </summary>
    public float minMass;

    public float maxMass;

    public Rigidbody clone;

    /// <summary>
    /// Counts every particle spawned; minus the static CommetRemoved it gives CommetCount.
    /// </summary>
    public int cloneInc;

    public int CommetCount;

    /// <summary>
    /// Static, so every instance shares one removal counter. Start zeroes it, and the Destroyed
    /// Particles line shows it.
    /// </summary>
    [NonSerialized]
    public static int CommetRemoved;

    public int PlanetMass;

    public Material SkyboxMat;

    public int totalPop;

    /// <summary>
    /// Slider value for spawn force from -10 to 10; a negative value reverses the push direction.
    /// </summary>
    public float tmaxForce = 1.1f;

    /// <summary>
    /// Radius of the random sphere around the ray point where particles appear. The slider runs 0
    /// to 200, the value is saved as float and truncated to int on load.
    /// </summary>
    public int Range = 5;

    public float halostart;

    public float tminForce = 0.9f;

    /// <summary>
    /// tSunMass and tSunSize multiply the sun's starting mass and scale, each from 0.1 to 5.
    /// </summary>
    public float tSunMass = 1;

    /// <summary>
    /// Sun mass and scale captured in Start, so repeated multiplier changes never compound.
    /// </summary>
    public float BEGINSunMass = 1;

    public float tSunSize = 1;

    public Vector3 BEGINSunSize;

    /// <summary>
    /// Components looked up by name on the target. The Stats panel fetches both lazily, and
    /// selectTarget clears JoinTogether so it is fetched again for a new target.
    /// </summary>
    public Component Magnetic;

    public Component JoinTogether;

    /// <summary>
    /// Water-and-clouds ratio bounds handed to each spawned particle's JoinTogether. The panel
    /// shows each one as (1 - ratio) in percent.
    /// </summary>
    public float MaxWaterLandRatio = 0.75f;

    public float MinWaterLandRatio = 0.25f;

    public GUISkin GUISKIN;

    /// <summary>
    /// Mouse ray, rebuilt by selectTarget and SpawnObject before each use.
    /// </summary>
    public Ray ray;

    private bool GuiActive = true;

    public GameObject Grid;

    public bool isKongregate;

    public int userId;

    public string username = "Guest";

    public string gameAuthToken = string.Empty;

    /// <summary>
    /// Settings panel box. Each tab resets its height, and all tab buttons and content are laid out
    /// relative to it.
    /// </summary>
    public Rect settingsWindow = new Rect(0, 0, 500, 500);

    public float WindowBorder;

    public float ExtraSpace;

    /// <summary>
    /// Used as a template: width and height size every tab button, left is the gap between buttons,
    /// and top is their fixed screen y.
    /// </summary>
    public Rect MenuButtons = new Rect(0, 0, 500, 500);

    public Rect InfoButtons = new Rect(0, 0, 500, 500);

    public string window = "Help";

    public Rect SolaSimInfoWindow = new Rect(0, 0, 500, 500);

    public float InfoWindowBorder;

    public string windowInfo = "Help";

    public float infoWindowBorder;

    public float infoExtraSpace;

    /// <summary>
    /// Chooses which panels show: 0 shows only a hint, 1 shows settings plus info, and 2 shows info
    /// only. Space cycles it.
    /// </summary>
    public int GUINUMBER;

    private bool toggleBool;

    /// <summary>
    /// Button1 to Button8 hold a GUIStyle name, "true" or "false". A string passed where GUI.Button
    /// expects a GUIStyle is looked up in the current skin, so the selected tab is drawn in the
    /// skin's "true" style.
    /// </summary>
    public string Button1 = "false";

    public string Button2 = "false";

    public string Button3 = "false";

    public string Button4 = "false";

    public string Button5 = "false";

    public string Button6 = "false";

    public string Button7 = "false";

    public string Button8 = "false";

    public int sWidth;

    public int sHight;

    public Material waterMaterial;

    /// <summary>
    /// Caches the Magnetic and JoinTogether components when a target is already set, and builds the
    /// first mouse ray.
    /// </summary>
    public MouseOrbit()
    {
        if (target != null)
        {
            Magnetic = target.gameObject.GetComponent("Magnetic");
            JoinTogether = target.gameObject.GetComponent("JoinTogether");
        }
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
    }

    /// <summary>
    /// Records the zero point for the lifetime clock and caps the frame rate at 40.
    /// </summary>
    public virtual void Awake()
    {
        startTime = Time.time;
        Application.targetFrameRate = 40;
    }

    /// <summary>
    /// Callback that the page script started by Main is asked to call. The argument is split on '|'
    /// and read by index through late-bound calls: "42|Guest|abc" gives userId 42, username Guest
    /// and token abc. An input with fewer than three parts throws on the missing index.
    /// </summary>
    public virtual void OnKongregateAPILoaded(object userInfoString)
    {
        isKongregate = true;
        object parts = UnityRuntimeServices.Invoke(userInfoString, "Split", new object[]
        {
            '|'
        }, typeof(MonoBehaviour));
        userId = RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke(typeof(UnityBuiltins), "parseInt", new object[]
        {
            RuntimeServices.GetSlice(parts, string.Empty, new object[]
            {
                0
            })
        }, typeof(MonoBehaviour)));
        username = (string) RuntimeServices.Coerce(RuntimeServices.GetSlice(parts, string.Empty, new object[]
        {
            1
        }), typeof(string));
        gameAuthToken = (string) RuntimeServices.Coerce(RuntimeServices.GetSlice(parts, string.Empty, new object[]
        {
            2
        }), typeof(string));
    }

    public virtual void Start()
    {
        // 40 milliseconds, kept as 0.04 seconds in timeLeft.
        updateInterval = 40f;
        timeLeft = updateInterval * 0.001f;
        PlanetMass = 100000;
        // Seeds the orbit angles from the camera's current pose so the first LateUpdate does not
        // jump: yaw comes from y, pitch from x.
        Vector3 eulerAngles = transform.eulerAngles;
        x = eulerAngles.y;
        y = eulerAngles.x;
        if (rigidbody)
        {
            rigidbody.freezeRotation = true;
        }
        CommetCount = 0;
        CommetRemoved = 0;
        // Captured before any saved multiplier is applied, so later slider changes scale from the
        // scene's own values.
        BEGINSunMass = objSun.gameObject.rigidbody.mass;
        BEGINSunSize = objSun.transform.localScale;
        halostart = RenderSettings.haloStrength;
        // The saved time scale doubles as the marker that settings exist. GetFloat returns 0 for a
        // missing key, and the slider that produced the saved value never goes below 0.1. Without
        // saved settings, minForce and maxForce keep their inspector values until the Spawning
        // Force tab recomputes them.
        if (PlayerPrefs.GetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "Time.timeScale")) != 0f)
        {
            tmaxForce = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "tmaxForce"));
            tminForce = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "tminForce"));
            maxMass = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "maxMass"));
            minMass = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "minMass"));
            audio.volume = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "audio.volume"));
            tSunMass = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "tSunMass"));
            Time.timeScale = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "Time.timeScale"));
            tSunSize = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "tSunSize"));
            TPower = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "tPower"));
            RenderSettings.haloStrength = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "haloStrength"));
            Range = (int) PlayerPrefs.GetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "Range"));
            MinWaterLandRatio = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "MinWaterLandRatio"));
            MaxWaterLandRatio = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "MaxWaterLandRatio"));
            // Reapplies the loaded multipliers to the captured base values.
            objSun.rigidbody.mass = tSunMass * BEGINSunMass;
            objSun.transform.localScale = tSunSize * BEGINSunSize;
            // Converts slider units into impulse units, so 1.1 becomes 1.1e10.
            minForce = tminForce * 10000000000L;
            maxForce = tmaxForce * 10000000000L;
        }
    }

    /// <summary>
    /// Resets the six settings tab styles so that after a click only the chosen tab is set to
    /// "true". Button7 and Button8 belong to the info panel and are left alone.
    /// </summary>
    public virtual void AllOff()
    {
        Button1 = "false";
        Button2 = "false";
        Button3 = "false";
        Button4 = "false";
        Button5 = "false";
        Button6 = "false";
    }

    /// <summary>
    /// Resets only the two info panel tab styles.
    /// </summary>
    public virtual void InfoAllOff()
    {
        Button7 = "false";
        Button8 = "false";
    }

    /// <summary>
    /// Draws the panels chosen by GUINUMBER and applies slider values straight to fields, so every
    /// change takes effect during the same GUI pass.
    /// </summary>
    public virtual void OnGUI()
    {
        GUI.skin = GUISKIN;
        sWidth = Screen.width;
        sHight = Screen.height;
        // Both stereo cameras carry this script, and only the one named Main Camera Left draws
        // panels, so each panel appears once.
        if (transform.name == "Main Camera Left" && GUINUMBER == 1)
        {
            // The box uses the height set by a tab chosen on an earlier frame; a tab click changes
            // the height from the next frame.
            GUI.Box(settingsWindow, window);
            // Tabs sit in two rows of three, and column k starts at settingsWindow.left +
            // WindowBorder + k * (width + left). With width 100 and left 5, the columns start 0,
            // 105 and 210 past the border.
            if (GUI.Button(new Rect(settingsWindow.left + WindowBorder, MenuButtons.top, MenuButtons.width, MenuButtons.height), "Water and Clouds", Button1))
            {
                window = "Water and Clouds";
                settingsWindow.height = 464f;
                AllOff();
                Button1 = "true";
            }
            if (GUI.Button(new Rect(settingsWindow.left + WindowBorder + MenuButtons.left + MenuButtons.width, MenuButtons.top, MenuButtons.width, MenuButtons.height), "Spawning Mass", Button2))
            {
                window = "Spawning Mass";
                settingsWindow.height = 392f;
                AllOff();
                Button2 = "true";
            }
            if (GUI.Button(new Rect(settingsWindow.left + WindowBorder + (MenuButtons.width + MenuButtons.left) * 2, MenuButtons.top, MenuButtons.width, MenuButtons.height), "Spawning Force", Button3))
            {
                window = "Spawning Force";
                settingsWindow.height = 440f;
                AllOff();
                Button3 = "true";
            }
            // Second row offset: one button height plus the same gap.
            float extra = MenuButtons.height + MenuButtons.left;
            if (GUI.Button(new Rect(settingsWindow.left + WindowBorder, extra + MenuButtons.top, MenuButtons.width, MenuButtons.height), "Sun", Button4))
            {
                window = "Sun";
                settingsWindow.height = 402f;
                AllOff();
                Button4 = "true";
            }
            if (GUI.Button(new Rect(settingsWindow.left + WindowBorder + MenuButtons.left + MenuButtons.width, extra + MenuButtons.top, MenuButtons.width, MenuButtons.height), "Other", Button5))
            {
                window = "Other";
                settingsWindow.height = 440f;
                AllOff();
                Button5 = "true";
            }
            if (GUI.Button(new Rect(settingsWindow.left + WindowBorder + (MenuButtons.width + MenuButtons.left) * 2, extra + MenuButtons.top, MenuButtons.width, MenuButtons.height), "Solar System", Button6))
            {
                window = "Solar System";
                settingsWindow.height = 374f;
                AllOff();
                Button6 = "true";
            }
            // Content area inset by WindowBorder on each side and pushed down by ExtraSpace so it
            // sits below the tab rows.
            _guiRect = new Rect(settingsWindow.left + WindowBorder, ExtraSpace + settingsWindow.top + WindowBorder, settingsWindow.width - WindowBorder * 2, settingsWindow.height - WindowBorder * 2 - ExtraSpace);
            GUILayout.BeginArea((Rect) _guiRect);
            GUILayout.BeginVertical(new GUILayoutOption[0]);
            if (window == "Solar System")
            {
                GUILayout.Label(RuntimeServices.op_Addition("Time Scale: ", Time.timeScale), new GUILayoutOption[0]);
                // Each slider writes into engine or field state every frame, so changes apply
                // live; Range is truncated to int.
                Time.timeScale = GUILayout.HorizontalSlider(Time.timeScale, 0.1f, 20f, new GUILayoutOption[0]);
                GUILayout.Label(RuntimeServices.op_Addition("Gravity Visualization: ", RenderSettings.haloStrength), new GUILayoutOption[0]);
                RenderSettings.haloStrength = GUILayout.HorizontalSlider(RenderSettings.haloStrength, 0.1f, 0.5f, new GUILayoutOption[0]);
                GUILayout.Label(RuntimeServices.op_Addition("Music Volume: ", audio.volume), new GUILayoutOption[0]);
                audio.volume = GUILayout.HorizontalSlider(audio.volume, 0f, 1f, new GUILayoutOption[0]);
                GUILayout.Label(RuntimeServices.op_Addition("Partcle Spawn Range: ", Range), new GUILayoutOption[0]);
                Range = (int) GUILayout.HorizontalSlider(Range, 0f, 200f, new GUILayoutOption[0]);
            }
            else if (window == "Spawning Mass")
            {
                GUILayout.Label(RuntimeServices.op_Addition("Max particle spawn Mass: ", maxMass), new GUILayoutOption[0]);
                // The two bounds are independent; Random.Range in SpawnObject accepts them in
                // either order.
                maxMass = GUILayout.HorizontalSlider(maxMass, 0.001f, 5f, new GUILayoutOption[0]);
                GUILayout.Label(RuntimeServices.op_Addition("Min particle  spawn Mass: ", minMass), new GUILayoutOption[0]);
                minMass = GUILayout.HorizontalSlider(minMass, 0.001f, 5f, new GUILayoutOption[0]);
                GUILayout.Label("\nThe particles will be spawend with a random mass between the set Max and Min.", new GUILayoutOption[0]);
                GUILayout.Label("More mass for a planet means more gravity.", new GUILayoutOption[0]);
                GUILayout.Label("A planet with A high mass should be able to hold on to a moon or even another planet.", new GUILayoutOption[0]);
            }
            else if (window == "Spawning Force")
            {
                GUILayout.Label(RuntimeServices.op_Addition("Max spawn force: ", tmaxForce), new GUILayoutOption[0]);
                tmaxForce = GUILayout.HorizontalSlider(tmaxForce, -10f, 10f, new GUILayoutOption[0]);
                GUILayout.Label(RuntimeServices.op_Addition("Min spawn force: ", tminForce), new GUILayoutOption[0]);
                tminForce = GUILayout.HorizontalSlider(tminForce, -10f, 10f, new GUILayoutOption[0]);
                // Recomputed every frame while this tab is shown, so tminForce 0.9 gives minForce
                // 9e9.
                minForce = tminForce * 10000000000L;
                maxForce = tmaxForce * 10000000000L;
                GUILayout.Label("\nThe particles will be spawend with a random speed between the set Max and Min.", new GUILayoutOption[0]);
                GUILayout.Label("Balance the Suns mass with the 'Spawning Force' of particles to create orbits.", new GUILayoutOption[0]);
                GUILayout.Label("If Particles are orbiting too close or crashing into the sun, try increasing the 'Spawn Force'.", new GUILayoutOption[0]);
                GUILayout.Label("If Particles are orbiting too far from the sun, try decreasing the 'Spawn Force'.", new GUILayoutOption[0]);
            }
            else if (window == "Water and Clouds")
            {
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Max Percent Water and Clouds: ", Mathf.Abs(MaxWaterLandRatio - 1f) * 100f), "%"), new GUILayoutOption[0]);
                // The slider runs from 1 to 0, so dragging right lowers the ratio and raises the
                // shown percent: a ratio of 0.25 shows 75%.
                MaxWaterLandRatio = GUILayout.HorizontalSlider(MaxWaterLandRatio, 1f, 0f, new GUILayoutOption[0]);
                GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Min Percent Water and Clouds: ", Mathf.Abs(MinWaterLandRatio - 1f) * 100f), "%"), new GUILayoutOption[0]);
                MinWaterLandRatio = GUILayout.HorizontalSlider(MinWaterLandRatio, 1f, 0f, new GUILayoutOption[0]);
                GUILayout.Label("\nThe particles will be spawend with a random value between the set Max and Min.", new GUILayoutOption[0]);
                GUILayout.Label("100 = Totaly Water and Clouds and 0 = Totaly Dry.", new GUILayoutOption[0]);
                GUILayout.Label("The population needs a balance between water and land to thrive.", new GUILayoutOption[0]);
                GUILayout.Label("Too much water, and the population won't have enough land to live on.", new GUILayoutOption[0]);
                GUILayout.Label("Too little water, and the population won't have enough water to drink.", new GUILayoutOption[0]);
            }
            else if (window == "Sun")
            {
                GUILayout.Label(RuntimeServices.op_Addition("Sun Mass: ", tSunMass), new GUILayoutOption[0]);
                tSunMass = GUILayout.HorizontalSlider(tSunMass, 0.1f, 5f, new GUILayoutOption[0]);
                // Applied every frame while the tab is open, always from the base values captured
                // in Start.
                objSun.rigidbody.mass = tSunMass * BEGINSunMass;
                GUILayout.Label(RuntimeServices.op_Addition("Sun size: ", tSunSize), new GUILayoutOption[0]);
                tSunSize = GUILayout.HorizontalSlider(tSunSize, 0.1f, 5f, new GUILayoutOption[0]);
                objSun.transform.localScale = tSunSize * BEGINSunSize;
                GUILayout.Label("\nBalance the Suns mass with the 'Spawning Force' of particles to create orbits.", new GUILayoutOption[0]);
                GUILayout.Label("If Particles are orbiting too close or crashing into the sun, try lowering the suns' mass.", new GUILayoutOption[0]);
                GUILayout.Label("If Particles are orbiting too far from the sun, try increasing the suns' mass.", new GUILayoutOption[0]);
            }
            else if (window == "Other")
            {
                // Writes the same level-prefixed keys that Start reads; Range is stored as float.
                if (GUILayout.Button(RuntimeServices.op_Addition("Save Settings For ", Application.loadedLevelName), new GUILayoutOption[0]))
                {
                    PlayerPrefs.SetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "tmaxForce"), tmaxForce);
                    PlayerPrefs.SetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "tminForce"), tminForce);
                    PlayerPrefs.SetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "maxMass"), maxMass);
                    PlayerPrefs.SetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "minMass"), minMass);
                    PlayerPrefs.SetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "audio.volume"), audio.volume);
                    PlayerPrefs.SetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "tSunMass"), tSunMass);
                    PlayerPrefs.SetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "Time.timeScale"), Time.timeScale);
                    PlayerPrefs.SetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "tSunSize"), tSunSize);
                    PlayerPrefs.SetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "tPower"), TPower);
                    PlayerPrefs.SetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "haloStrength"), RenderSettings.haloStrength);
                    PlayerPrefs.SetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "Range"), Range);
                    PlayerPrefs.SetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "MaxWaterLandRatio"), MaxWaterLandRatio);
                    PlayerPrefs.SetFloat(RuntimeServices.op_Addition(Application.loadedLevelName, "MinWaterLandRatio"), MinWaterLandRatio);
                }
                // Flips DepthPerception on both cameras' StereoController, finding each camera by
                // root path once. ourView flips only when the right camera is found, and the
                // button label follows it just below.
                if (GUILayout.Button(view, new GUILayoutOption[0]))
                {
                    if (Obj1 == null)
                    {
                        Obj1 = GameObject.Find("/Main Camera Left");
                    }
                    if (Obj1 != null)
                    {
                        StereoController stereoController = (StereoController) Obj1.GetComponent("StereoController");
                        stereoController.DepthPerception = !stereoController.DepthPerception;
                    }
                    if (Obj2 == null)
                    {
                        Obj2 = GameObject.Find("/Main Camera Right");
                    }
                    if (Obj2 != null)
                    {
                        StereoController stereoController = (StereoController) Obj2.GetComponent("StereoController");
                        stereoController.DepthPerception = !stereoController.DepthPerception;
                        ourView = !ourView;
                    }
                }
                if (ourView)
                {
                    view = "View in 3D";
                }
                else
                {
                    view = "Normal view";
                }
                // Swaps between the assigned skybox material and no skybox.
                if (GUILayout.Button("Toggle Backround", new GUILayoutOption[0]))
                {
                    MonoBehaviour.print("bUTTON pRESSED");
                    if (RenderSettings.skybox == null)
                    {
                        RenderSettings.skybox = SkyboxMat;
                        MonoBehaviour.print("tO sKYBOX");
                    }
                    else
                    {
                        RenderSettings.skybox = null;
                        MonoBehaviour.print("tO nULL");
                    }
                }
                if (GUILayout.Button("Toggle Grid", new GUILayoutOption[0]))
                {
                    Grid.renderer.enabled = !Grid.renderer.enabled;
                }
                // Offers a switch to whichever scene is not loaded; any scene other than
                // SolarSystemSim gets the button back to it.
                if (Application.loadedLevelName == "SolarSystemSim")
                {
                    if (GUILayout.Button("Galaxy Mode - Beta", new GUILayoutOption[0]))
                    {
                        Application.LoadLevel("Galaxy");
                    }
                }
                else if (GUILayout.Button("Solar System Mode - V1.1", new GUILayoutOption[0]))
                {
                    Application.LoadLevel("SolarSystemSim");
                }
            }
            GUILayout.EndVertical();
            GUILayout.EndArea();
        }
        // The info panel shows in modes 1 and 2.
        if (GUINUMBER == 1 || GUINUMBER == 2)
        {
            if (transform.name == "Main Camera Left")
            {
                // Anchored to the bottom-right corner: SolaSimInfoWindow.left and top act as
                // margins from the right and bottom edges. On a 1280-wide screen with left 10 and
                // width 300, the box starts at x 970.
                Rect infoRect = new Rect(Screen.width - SolaSimInfoWindow.left - SolaSimInfoWindow.width, Screen.height - SolaSimInfoWindow.top - SolaSimInfoWindow.height, SolaSimInfoWindow.width, SolaSimInfoWindow.height);
                GUI.Box(infoRect, windowInfo);
                // Info tab buttons reuse the settings tab size and gap, offset from the box corner
                // by InfoButtons.
                if (GUI.Button(new Rect(infoRect.left + InfoButtons.left, infoRect.top + InfoButtons.top, MenuButtons.width, MenuButtons.height), "Stats", Button7))
                {
                    windowInfo = "Stats";
                    InfoAllOff();
                    Button7 = "true";
                }
                if (GUI.Button(new Rect(infoRect.left + InfoButtons.left + MenuButtons.left + MenuButtons.width, infoRect.top + InfoButtons.top, MenuButtons.width, MenuButtons.height), "Help", Button8))
                {
                    windowInfo = "Help";
                    SolaSimInfoWindow.height = 500f;
                    InfoAllOff();
                    Button8 = "true";
                }
                // Content area inset by InfoWindowBorder and pushed down by infoExtraSpace below
                // the two info tabs.
                _guiRect = new Rect(infoRect.left + InfoWindowBorder, infoExtraSpace + infoRect.top + InfoWindowBorder, infoRect.width - 2f * InfoWindowBorder, infoRect.height - 3f * InfoWindowBorder + 2f);
                GUILayout.BeginArea((Rect) _guiRect);
                GUILayout.BeginVertical(new GUILayoutOption[0]);
                if (windowInfo == "Stats")
                {
                    if (this.target != null)
                    {
                        // The subtraction is late-bound because startTime is object, and the
                        // result is unboxed as int, so the lifetime counts whole seconds.
                        this.guiTime = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Subtraction", Time.time, this.startTime));
                    }
                    // Splits the lifetime into clock fields: guiTime 3725 gives 1, 2 and 5, shown
                    // as 01:02:05.
                    this.hour = (this.guiTime / 3600) % 21600;
                    this.minutes = (this.guiTime / 60) % 60;
                    this.seconds = this.guiTime % 60;
                    this.fraction = (this.guiTime * 100) % 100;
                    // A missing Magnetic or JoinTogether is looked up on this frame and the stats
                    // appear on the next one. A target with neither component stays blank while
                    // the lookup repeats.
                    if (this.Magnetic != null)
                    {
                        if (this.target.name == "Sun")
                        {
                            // Sun stats report the whole system, and the box shrinks to fit them.
                            GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Type : Sun", "\nMass(Gt) : "), target.rigidbody.mass), "\nSolar system Population = "), totalPop), " million\n\nSpawned Particles: "), cloneInc), "\nDestroyed Particles: "), CommetRemoved), "\nRemaining Particles: "), CommetCount), "/"), maxParticles), "\nSolar System's life time: "), string.Format("{0:00}:{1:00}:{2:00}", this.hour, this.minutes, this.seconds)), new GUILayoutOption[0]);
                            this.SolaSimInfoWindow.height = 267f;
                        }
                        else if (this.JoinTogether != null)
                        {
                            this.SolaSimInfoWindow.height = 500f;
                            // Particle stats show speed as 100 times velocity magnitude and mass
                            // as mass x 1E-10, so a spawned mass of 5e9 shows 0.5. Population is
                            // read by name from JoinTogether.
                            UnityRuntimeServices.Invoke(typeof(GUILayout), "Label", new object[]
                            {
                                RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Type: Particle", "\nName: "), target.name), "\nSpeed : "), 100f * target.rigidbody.velocity.magnitude), " km/s"), "\nParticle Mass(teragram) : "), target.rigidbody.mass * 1E-10f), "\nPlanet Population = "), UnityRuntimeServices.GetProperty(this.JoinTogether, "Population")), " million\n\nSpawned Particles: "), cloneInc), "\nDestroyed Particles: "), CommetRemoved), "\nRemaining Particles: "), CommetCount), "/"), maxParticles), "\nSolar System's life time: "), RuntimeServices.op_Addition(string.Format("{0:00}:{1:00}:{2:00}", this.hour, this.minutes, this.seconds), "\n"))
                            }, typeof(MonoBehaviour));
                            GUILayout.Label(RuntimeServices.op_Addition("Power: ", Power), new GUILayoutOption[0]);
                            this.TPower = GUILayout.HorizontalSlider(this.TPower, 0.1f, 2f, new GUILayoutOption[0]);
                            this.Power = this.TPower;
                            // RepeatButton returns true on each frame it is held, so the change
                            // scales with Time.deltaTime: Power 1 held for one second adds about 1
                            // unit of speed along the current heading. A body at rest has a zero
                            // normalized velocity and does not move.
                            if (GUILayout.RepeatButton("Increase Target Speed", new GUILayoutOption[0]))
                            {
                                this.target.rigidbody.velocity = this.target.rigidbody.velocity + this.target.rigidbody.velocity.normalized * Power * Time.deltaTime;
                            }
                            if (GUILayout.RepeatButton("Decrease Target Speed", new GUILayoutOption[0]))
                            {
                                this.target.rigidbody.velocity = this.target.rigidbody.velocity + this.target.rigidbody.velocity.normalized * -Power * Time.deltaTime;
                            }
                            if (GUILayout.RepeatButton("Push Target To Sun", new GUILayoutOption[0]))
                            {
                                // Faces the sun, then zeroes the x component of the rotation
                                // quaternion before pushing along local forward.
                                this.target.LookAt(this.objSun);
                                Quaternion localRotation = target.localRotation;
                                localRotation.x = 0;
                                target.localRotation = localRotation;
                                // The distance is truncated to int. Pushes within one unit of the
                                // sun give sunDistance 0, which makes the division infinite.
                                this.sunDistance = (int) (Vector3.Distance(this.objSun.transform.position, this.target.transform.position) + 0.001f);
                                // The force falls with distance and grows with mass: Power 1,
                                // sunDistance 100 and mass 1e10 give 1e8 / 10 * 150 = 1.5e9.
                                this.target.rigidbody.AddRelativeForce(Vector3.forward * Power * 100000000f / (this.sunDistance * 0.1f) * (this.target.rigidbody.mass * 1.5E-08f));
                            }
                            if (GUILayout.RepeatButton("Push Target Away From Sun", new GUILayoutOption[0]))
                            {
                                this.target.LookAt(this.objSun);
                                Quaternion localRotation = target.localRotation;
                                localRotation.x = 0;
                                target.localRotation = localRotation;
                                this.sunDistance = (int) (Vector3.Distance(this.objSun.transform.position, this.target.transform.position) + 0.001f);
                                // The same force reversed, sending the target away from the sun.
                                this.target.rigidbody.AddRelativeForce(Vector3.forward * -Power * 100000000f / (this.sunDistance * 0.1f) * (this.target.rigidbody.mass * 1.5E-08f));
                            }
                        }
                        else
                        {
                            this.JoinTogether = this.target.gameObject.GetComponent("JoinTogether");
                        }
                    }
                    else
                    {
                        this.Magnetic = this.target.gameObject.GetComponent("Magnetic");
                    }
                }
                else if (windowInfo == "Help")
                {
                    // Static help text; the keys and buttons it lists match the input handled in
                    // Update and LateUpdate.
                    GUILayout.Label("Red Trail = Hot(-5 Pop)\nYellow Trail = Warm(+1 Pop)\nGreen Trail = Perfect(+3 Pop) \nBlue Trail = Cold(+1 Pop)\nWhite Trail = Freezing(-5 Pop)\n\n\nSpaceBar - Toggle GUI \n(Recommended off to save FPS) \n\nPress F for fullscreen\n\n\nRight click and hold to Spawn Particles.\n\nLeft Click any thing to SELECT it.\n\nClick and hold the scroll button to rotate around object.\n\nValtaLin presents... SolaSim 5.0 (01/01/2013).", new GUILayoutOption[0]);
                }
                GUILayout.EndVertical();
                GUILayout.EndArea();
            }
        }
        // Mode 0 draws only a hint strip 40 pixels above the bottom edge.
        if (transform.name == "Main Camera Left" && GUINUMBER == 0)
        {
            _guiRect = new Rect(10f, Screen.height - 40, 330f, 200f);
            GUILayout.BeginArea((Rect) _guiRect);
            GUILayout.BeginVertical(new GUILayoutOption[0]);
            GUILayout.Label("SpaceBar - Toggle GUI \n(Recommended off to save FPS)", new GUILayoutOption[0]);
            GUILayout.EndVertical();
            GUILayout.EndArea();
        }
    }

    /// <summary>
    /// Runs after every Update, so a target chosen or reset in Update on this frame is used at
    /// once.
    /// </summary>
    public virtual void LateUpdate()
    {
        if (target)
        {
            // The middle button orbits. The factor 0.02 times speed gives 5 degrees per unit of
            // Mouse X at xSpeed 250 and 2.4 per unit of Mouse Y at ySpeed 120; pitch is clamped
            // and yaw is not.
            if (Input.GetMouseButton(2))
            {
                x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
                y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
                y = ClampAngle(y, yMinLimit, yMaxLimit);
            }
            // The zoom step shrinks near the target: 4 units per axis step from 10 up, 0.4 from 2
            // and 0.1 from 1. Every branch subtracts 0.5 and the next step adds it back up to 900.
            // With no input, distance holds inside that range, creeps down above 900, and grows by
            // 0.5 per frame below the lowest branch (for example 0.8 becomes 1.3).
            if (target.name != "Sun")
            {
                if (distance >= 10f)
                {
                    distance += Input.GetAxis("btZoom") * 200 * 0.02f;
                    distance -= 0.5f;
                }
                else if (distance >= 2f)
                {
                    distance += Input.GetAxis("btZoom") * 20 * 0.02f;
                    distance -= 0.5f;
                }
                else if (distance >= 1f)
                {
                    distance += Input.GetAxis("btZoom") * 5 * 0.02f;
                    distance -= 0.5f;
                }
            }
            else if (distance >= 30f)
            {
                distance += Input.GetAxis("btZoom") * 200 * 0.02f;
                distance -= 0.5f;
            }
            if (distance <= 900f)
            {
                distance += 0.5f;
            }
            // Pitch comes from y and yaw from x, with no roll.
            Quaternion rotation = Quaternion.Euler(y, x, 0f);
            Vector3 position;
            // The two cameras sit one unit apart across the view, and both shift right by 1% of
            // distance. At distance 50 the left eye is 1.0 across and the right eye 0.5 across,
            // each 50 behind the target.
            if (transform.name == "Main Camera Left")
            {
                position = rotation * new Vector3(0.5f + distance * 0.01f, 0f, -distance) + target.position;
            }
            else
            {
                position = rotation * new Vector3(-0.5f + distance * 0.01f, 0f, -distance) + target.position;
            }
            transform.rotation = rotation;
            transform.position = position;
        }
    }

    /// <summary>
    /// Folds the angle by one turn when it is past ±360, then clamps it to [min, max]. For example
    /// 400 becomes 40 and stays 40 with limits -20 to 80; a value past ±720 is folded only once
    /// before the clamp.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360f)
        {
            angle += 360f;
        }
        if (angle > 360f)
        {
            angle -= 360f;
        }
        return Mathf.Clamp(angle, min, max);
    }

    public virtual void Update()
    {
        // Picking runs on every frame the left button is held.
        if (Input.GetMouseButton(0))
        {
            selectTarget();
        }
        // Only the left camera handles keys and spawning, so the camera pair spawns once per
        // frame.
        if (transform.name == "Main Camera Left")
        {
            if (Input.GetKeyDown("space"))
            {
                GUINUMBER++;
                if (GUINUMBER >= 3)
                {
                    GUINUMBER = 0;
                }
            }
            // F for fullscreen, as the Help text says.
            if (Input.GetKeyDown("f"))
            {
                Screen.fullScreen = !Screen.fullScreen;
            }
            // Holding only the right button spawns dust on every frame, up to the cap checked in
            // SpawnObject.
            if (Input.GetMouseButton(1) && !Input.GetMouseButton(0))
            {
                Projectile = Dust;
                SpawnObject();
            }
            // Releasing both buttons on the same frame spawns the other prefab, Commet.
            if (Input.GetMouseButtonUp(0) && Input.GetMouseButtonUp(1))
            {
                Projectile = Commet;
                SpawnObject();
            }
            // A negative count, meaning more removals than spawns, spawns dust.
            if (CommetCount < 0)
            {
                Projectile = Dust;

                SpawnObject();
            }
            // Computed after this frame's spawns, so the cap check in SpawnObject sees the count
            // from the previous frame.
            CommetCount = cloneInc - CommetRemoved;
        }
        // Falls back to the sun at distance 50, for example after the target object has been
        // destroyed.
        if (target == null)
        {
            target = objSun;
            distance = 50f;
        }
    }


    public virtual void selectTarget()
    {
        // 512 is the bit for layer 9, and inverting it lets the ray hit every layer except 9.
        int layerMask = 512;
        layerMask = ~layerMask;
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // A hit beyond 2000 units, an object named Plane, or the current target changes nothing. A
        // new target drops the cached JoinTogether so the Stats panel fetches it again.
        if (Physics.Raycast(ray, out hit, 2000f, layerMask) && hit.transform.gameObject.name != "Plane" && !RuntimeServices.EqualityOperator(hit.transform, this.target))
        {
            this.target = hit.transform;
            this.JoinTogether = null;
        }
    }

    public virtual void SpawnObject()
    {
        // Spawns only below the cap shown as "Remaining Particles: CommetCount/maxParticles".
        if (CommetCount < maxParticles)
        {
            // On the mouse's ray at the depth of the orbited body, anywhere within Range of it.
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            clone = (Rigidbody) Instantiate(Projectile, ray.GetPoint(distance) + UnityEngine.Random.insideUnitSphere * Range, Quaternion.identity);
            // Random.Range takes reversed bounds too. The Stats panel shows mass x 1E-10.
            clone.mass = UnityEngine.Random.Range(minMass, maxMass) * 10000000000L;
            // One push, level and square to the line to the sun, so a force balanced with the
            // sun's mass sets up an orbit; a negative force goes round the other way.
            Vector3 across = Vector3.Cross((objSun.position - clone.transform.position).normalized, Vector3.up);
            clone.AddForce(across * UnityEngine.Random.Range(minForce, maxForce), ForceMode.Impulse);
            ((global::JoinTogether) clone.GetComponent("JoinTogether")).WaterLandRatio = UnityEngine.Random.Range(MinWaterLandRatio, MaxWaterLandRatio);
            // Counts only spawns that passed the cap.
            cloneInc++;
        }
    }

    /// <summary>
    /// Runs a JavaScript snippet in the hosting web page. If the page defines its API support
    /// object, the snippet asks it to initialise and report back through OnKongregateAPILoaded on
    /// the object named MyUnityObject.
    /// </summary>
    public virtual void Main()
    {
        Application.ExternalEval("if(typeof(kongregateUnitySupport) != 'undefined'){" + " kongregateUnitySupport.initAPI('MyUnityObject', 'OnKongregateAPILoaded');" + "};");
    }
}
