// Does the engine's part of loading one level scene: builds it from src/'s classes, wired as the
// Inspector wires them. The example plays it; the tests play parts of it.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds every object of the scene in public fields, so the example and tests can drive and inspect
/// them. The constructor creates and wires them all, but no script's Awake or Start runs until the
/// first PlayerLoop.Frame.
/// </summary>
public class LevelScene
{
    public V_SceneGameCanvas m_Canvas;
    public Text m_txtTime, m_txtMission, m_txtMoney, m_txtStar;
    public CanvasGroup m_cgFailed, m_cgCompleted;
    public GameObject m_goControls, m_goPanelMission, m_goBanner, m_goEffect;
    public Button m_btnStart, m_btnMusic;
    public AudioSource m_asClick, m_asMusic, m_asSiren, m_asRadio;
    /// <summary>
    /// The two sprites the music button switches between; the tests expect the second while music
    /// plays and the first after it is switched off.
    /// </summary>
    public Sprite[] m_sprMusic = { new Sprite(), new Sprite() };
    public PoliceChase m_PoliceChase;
    /// <summary>
    /// Filled by the constructor; the array's length sets how many bombs the level gets.
    /// </summary>
    public Collider[] m_cldBombs = new Collider[3];
    /// <summary>
    /// The tests expect the first light off and the other two on, then the reverse, swapping every
    /// fifth of a second once the game starts.
    /// </summary>
    public GameObject[] m_goLights = { new GameObject("LightRed"), new GameObject("LightBlue"), new GameObject("LightWhite") };
    public V_ChangeLight m_ChangeLight;
    public SAICSmartAICar m_Robber;
    public Collider m_cldRobber, m_cldDestination;
    public V_ComputerReachDestination m_ReachDestination;
    public V_ComputerChaser m_Chaser;

    /// <summary>
    /// Each component gets a new GameObject of its own, registered by GameObject's constructor, so
    /// it is live from the next frame.
    /// </summary>
    public static T Add<T>(string name, Vector3 position = default) where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// timeLeft becomes the canvas's private m_iTimeLeft, the level clock in seconds: 75.6 shows as
    /// "1 : 15" once started.
    /// </summary>
    public LevelScene(float timeLeft)
    {
        m_txtTime = Add<Text>("Time");
        m_txtMoney = Add<Text>("Money");
        m_txtStar = Add<Text>("Star");
        m_cgFailed = Add<CanvasGroup>("PanelFailed");
        m_cgCompleted = Add<CanvasGroup>("PanelCompleted");
        m_goControls = new GameObject("Controls");
        m_asClick = Add<AudioSource>("ClickSound");
        m_asMusic = Add<AudioSource>("BackgroundMusic");
        // Already playing before the scene starts; a second LevelScene's music source is removed
        // while this one keeps playing, so the music is shared.
        m_asMusic.Play();
        m_btnMusic = Add<Button>("ButtonMusic");
        // The canvas shows the music state through this Image's sprite, so the button needs one
        // before the first frame.
        m_btnMusic.image = m_btnMusic.gameObject.AddComponent<Image>();
        m_txtMission = Add<Text>("PanelMissionInformation");
        m_txtMission.text = "Catch the robbers.";
        // The mission text's object doubles as the mission panel and the Start button, so clicking
        // the panel starts the game.
        m_goPanelMission = m_txtMission.gameObject;
        // The preset text is what remains when currentLevel is -1; other levels rewrite it.
        m_goPanelMission.AddComponent<V_PanelMissionInformation>().m_txtMissionDescription = m_txtMission;
        m_btnStart = m_goPanelMission.AddComponent<Button>();

        m_Canvas = Add<V_SceneGameCanvas>("Canvas");
        m_Canvas.goShowHideControls = new[] { m_goControls };
        m_Canvas.m_goPanelFailed = m_cgFailed;
        m_Canvas.m_goPanelCompleted = m_cgCompleted;
        m_Canvas.m_goPanelMissionInformation = m_goPanelMission;
        m_Canvas.m_asClickSound = m_asClick;
        m_Canvas.m_asBackgroundMusic = m_asMusic;
        m_Canvas.m_sprBackgroundMusics = m_sprMusic;
        m_Canvas.m_btnBackgroundMusic = m_btnMusic;
        // These canvas fields are private, so Inspector.Set writes them by name through
        // reflection; names and values alternate, and a name it cannot find throws.
        Inspector.Set(m_Canvas, "M_Time", m_txtTime, "m_iTimeLeft", timeLeft, "moneyText", m_txtMoney, "starText", m_txtStar);
        // The only wiring from the Start button to the canvas; the example and tests start the
        // game by invoking onClick.
        m_btnStart.onClick.AddListener(m_Canvas.StartGame);

        // Colliders other than the ground stand above the wheels, out of the way of their rays.
        for (int i = 0; i < m_cldBombs.Length; i++)
        {
            // Bombs stand at x = 0, 30 and 60 with y = 2 and z = 30; the example drives to them in
            // that order, then to the robber.
            m_cldBombs[i] = Add<Collider>("Bomb" + i, new Vector3(30f * i, 2f, 30f));
            m_cldBombs[i].isTrigger = true;
            m_cldBombs[i].gameObject.tag = "boom";
        }
        m_cldDestination = Add<Collider>("Destination", new Vector3(200f, 2f, 0f));
        m_cldDestination.isTrigger = true;
        m_cldRobber = Add<Collider>("RobberCar", new Vector3(100f, 2f, 0f));
        GameObject goRobber = m_cldRobber.gameObject;
        goRobber.tag = "robber";
        m_Robber = goRobber.AddComponent<SAICSmartAICar>();
        // The robber's AI starts off; the tests expect it on only once all bombs are cleared.
        m_Robber.enabled = false;
        // The tests read the catch from this body: its constraints become frozen on every position
        // and rotation axis.
        goRobber.AddComponent<Rigidbody>();
        // It sits on the robber's car, so the car's own trigger messages reach it; reaching
        // m_cldDestination fails the level.
        m_ReachDestination = goRobber.AddComponent<V_ComputerReachDestination>();
        m_ReachDestination.m_SAICSmartAICar = m_Robber;
        m_ReachDestination.m_cldDestination = m_cldDestination;
        m_ReachDestination.v_SceneGameCanvas = m_Canvas;

        // PoliceChase comes first, so its Start switches the lights off before theirs runs.
        m_asSiren = Add<AudioSource>("Siren");
        m_asRadio = Add<AudioSource>("RadioMessage");
        m_PoliceChase = Add<PoliceChase>("PoliceCar", new Vector3(0f, 2f, 0f));
        GameObject goPolice = m_PoliceChase.gameObject;
        m_ChangeLight = goPolice.AddComponent<V_ChangeLight>();
        // m_goLights is private to V_ChangeLight; the same array is kept here so the example and
        // tests can read which lights are active.
        Inspector.Set(m_ChangeLight, "m_goLights", m_goLights);
        Radio radio = goPolice.AddComponent<Radio>();
        Inspector.Set(radio, "m_asCompleted", m_asRadio);
        m_PoliceChase.v_SceneGameCanvas = m_Canvas;
        // PoliceChase gets the bombs' GameObjects, not their colliders; a cleared bomb then reads
        // as bomb.gameObject == null.
        m_PoliceChase.m_goBooms = System.Array.ConvertAll(m_cldBombs, c => c.gameObject);
        Inspector.Set(m_PoliceChase, "AITarget", m_Robber, "radio", radio, "m_asStartGame", m_asSiren, "v_ChangeLight", m_ChangeLight);
        // The link runs both ways: PoliceChase holds the canvas and the canvas holds PoliceChase.
        m_Canvas.m_PoliceChase = m_PoliceChase;

        // The ground plane passes through the origin at y = 0, under the wheel colliders at y =
        // 0.5.
        Add<Collider>("Ground");
        // The chaser starts 20 behind the police car's start, and the police car's object is its
        // player; after one frame its agent heads for the police car's position.
        m_Chaser = Add<V_ComputerChaser>("ComputerChaser", new Vector3(0f, 0.5f, -20f));
        GameObject goChaser = m_Chaser.gameObject;
        m_Chaser.m_goPlayer = goPolice;
        m_Chaser.agent = goChaser.AddComponent<NavMeshAgent>();
        m_Chaser.rigid = goChaser.AddComponent<Rigidbody>();
        WheelCollider[] colliders = new WheelCollider[4];
        Transform[] wheels = new Transform[4];
        for (int i = 0; i < colliders.Length; i++)
        {
            // i % 2 picks the side and i / 2 the axle: 0 gives (-1, 0.5, -18.5), 1 gives (1, 0.5,
            // -18.5), 2 gives (-1, 0.5, -21.5) and 3 gives (1, 0.5, -21.5), two on either side of
            // z = -20.
            colliders[i] = Add<WheelCollider>("WheelCollider" + i, new Vector3(i % 2 * 2f - 1f, 0.5f, i / 2 * -3f - 18.5f));
            colliders[i].transform.parent = goChaser.transform;
            colliders[i].radius = 0.4f;
            colliders[i].suspensionDistance = 0.2f;
            // 60 rpm is one turn a second.
            colliders[i].rpm = 60f;
            // Bare transforms the chaser moves to match its colliders, in the same order: front
            // left, front right, rear left, rear right.
            wheels[i] = new GameObject("Wheel" + i).transform;
            wheels[i].parent = goChaser.transform;
        }
        m_Chaser.FrontLeftWheelCollider = colliders[0];
        m_Chaser.FrontRightWheelCollider = colliders[1];
        m_Chaser.RearLeftWheelCollider = colliders[2];
        m_Chaser.RearRightWheelCollider = colliders[3];
        m_Chaser.FrontLeftWheelTransform = wheels[0];
        m_Chaser.FrontRightWheelTransform = wheels[1];
        m_Chaser.RearLeftWheelTransform = wheels[2];
        m_Chaser.RearRightWheelTransform = wheels[3];

        GameManager gameManager = Add<GameManager>("GameManager");
        // AICar is the chaser's object, not the robber's; the camera is a bare object.
        Inspector.Set(gameManager, "m_UIManager", m_Canvas, "CameraFollowCar", new GameObject("Camera"), "AICar", goChaser);
        Add<InHouseManager>("InHouseManager");
        // Tagged InhouseBanner; the tests expect its RawImage texture set on loading scene 4 but
        // not scene 3, and its Button to open the ad's link.
        m_goBanner = Add<RawImage>("InhouseBanner").gameObject;
        m_goBanner.tag = "InhouseBanner";
        m_goBanner.AddComponent<Button>();
        // Removed one second in: it is still there after a 0.5 s frame and gone after another.
        m_goEffect = Add<DestroyAfterSecond>("Effect").gameObject;
    }

    // The engine's report of the police car's trigger touching another collider.
    public void Touch(Collider other) => m_PoliceChase.gameObject.SendMessage("OnTriggerEnter", other);
}
