/*
 * Runs one driving session. Awake spawns the player's chosen car and keeps its RCC controller, and
 * Start resets the score, applies saved graphics settings and starts the countdown and the HUD
 * loop. Boost and magnet power-ups run as coroutines that set and clear the GucBas and MagnetAktif
 * flags. Boost spends the session tank TempTank before the saved PlayerInfo.Tank. After a game
 * over, DevamEt resumes play by rerunning the countdown in continue mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OyunManager : MonoBehaviour {
    public Transform SpawnYeri;
    public Text Skor, Best, Mesafe,Tank,Tank2,KMH;
    public Image Guc,Guc1;
    public Transform car;
    public RCC_CarControllerV3 rcc;
    public CarControls CControls;
    public RCC_UIController Sag,Sol;
    public int TempTank=0;
    public Transform CountDown, Canvas, tempcd;

    /// <summary>
    /// Returns the cached manager, or else searches the scene with FindObjectOfType, which yields
    /// null when no OyunManager exists.
    /// </summary>
    public static OyunManager Instance
    {
        get
        {
            if (instance != null)
            {
                return instance;
            }

            instance = FindObjectOfType<OyunManager>();
            return instance;
        }
    }

    private static OyunManager instance = null;

    public bool GucBas = false,MagnetAktif=false;
    float magnettime;
    RCC_UIController gc1,gc2;

    private void Awake()
    {
        // Loading the Loading scene does not stop this method, so the spawning below still runs in
        // this frame.
        if (Loading.Instance == null)
        {
            SceneManager.LoadScene("Loading");
        }
        // The first manager to wake becomes the singleton, and any later one destroys its own
        // GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        car = SpawnCars.Instance.ArabaSpawnla(SpawnCars.Instance.PlayerInfo.AnaAraba,SpawnYeri,false);
        rcc = SpawnCars.Instance.Arabalar[SpawnCars.Instance.PlayerInfo.AnaAraba].RCC;
    }

    void Start () {
        TempTank = 0;
        SpawnCars.Instance.PlayerInfo.Puan = 0;
        SkorDegisti();
        CControls = car.GetComponent<CarControls>();
        CControls.enabled = true;
        GucDegisti();
        StartCoroutine(MesafeYaz());
        StartCoroutine(Sayac());
        gc1=Guc.GetComponent<RCC_UIController>();
        gc2=Guc1.GetComponent<RCC_UIController>();
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("Grafik", 1));
        Application.targetFrameRate = PlayerPrefs.GetInt("FPS", 30);
        float genislik = Screen.width;
        float yukseklik = Screen.height;
        // Width comes from element 0 and height from element 1 of the stored resolution array.
        Screen.SetResolution(RCC_PlayerPrefsX.GetIntArray("Cozunurluk", 1270, 2)[0], RCC_PlayerPrefsX.GetIntArray("Cozunurluk", 720, 2)[1], true);
        // The aspect uses the screen size read before SetResolution was called.
        Camera.main.aspect = genislik / yukseklik;
    }


    /// <summary>
    /// Holds the car kinematic for 2 s with gas held, 2 gears and an 80 speed cap, then restores
    /// the saved limits after 4 more seconds. With devam, the car stays frozen through that wait
    /// and then gets a shield and a boost.
    /// </summary>
    IEnumerator Sayac(bool devam = false)
    {
        tempcd = Instantiate(CountDown, Canvas);
        rcc.StartEngine(true);
        car.GetComponent<Rigidbody>().isKinematic = true;
        float hiz = rcc.maxspeed;
        int vites = rcc.totalGears;
		rcc.totalGears = 2;
        rcc.maxspeed = 80f;
        rcc.permanentGas = true;
        yield return new WaitForSecondsRealtime(2);
        car.GetComponent<Rigidbody>().isKinematic = false;
        if (devam)
        {
            car.GetComponent<Rigidbody>().isKinematic = true;
        }
        yield return new WaitForSecondsRealtime(1f);
        yield return new WaitForSecondsRealtime(3);
        if (devam)
        {
            car.GetComponent<Rigidbody>().isKinematic = false;
        }
        rcc.maxspeed = hiz;
        rcc.totalGears = vites;
        if (devam)
        {
            CControls.kalkan.SetActive(true);
            StartCoroutine(BoostSayac());
        }
        Destroy(tempcd.gameObject, 1f);        
        // Clears any boost input that is still set when the countdown ends.
        rcc.boostInput = 0;

    }
    public GameObject BaslangicObjeler,Blok;
    public AudioClip CoinSes, SirenSound;
    public Image SirenK, SirenM;
	public void CevirmeGecti()
    {
        RCC_SceneManager.Instance.activePlayerCamera.ChangeCamera(RCC_Camera.CameraMode.TOP);
        BaslangicObjeler.SetActive(false);
        Blok.SetActive(false);
        SirenK.gameObject.SetActive(true);
        SirenM.gameObject.SetActive(true);
        RCC_CreateAudioSource.NewAudioSource(Camera.main.gameObject, Instance.SirenSound.name, 0, 0, 0.2f, Instance.SirenSound, true, true, false);
    }

    /// <summary>
    /// Refreshes the HUD once per real second and alternates the alpha of the two siren images. The
    /// distance is z divided by 1000 with one decimal, so z = 1500 shows "1.5".
    /// </summary>
    IEnumerator MesafeYaz()
    {
        while (true)
        {
            KMH.text = rcc.speed.ToString("0");
            Mesafe.text = (car.position.z * .001).ToString("f1");
            SirenK.color=new Color(255,0, 0, 255);
            SirenM.color = new Color(0, 0, 255, 0);
            yield return new WaitForSecondsRealtime(1f);
            SirenK.color = new Color(255, 0, 0, 0);
            SirenM.color = new Color(0, 0, 255, 255);
            KMH.text = rcc.speed.ToString("0");
            Mesafe.text = (car.position.z * .001).ToString("f1");
            yield return new WaitForSecondsRealtime(1f);
        }
        
    }

    public void SkorDegisti()
    {
        Skor.text = SpawnCars.Instance.PlayerInfo.Puan.ToString();
        Best.text = SpawnCars.Instance.PlayerInfo.EnPuan.ToString();
    }

    public void GucDegisti()
    {
        // Both labels show the session fuel plus the saved fuel.
        Tank.text = Tank2.text = (TempTank +SpawnCars.Instance.PlayerInfo.Tank).ToString();
    }
    
    public void GucBasti()
    {
        // A press does nothing while a boost runs or when the combined fuel is below 1.
        if (GucBas || (TempTank + SpawnCars.Instance.PlayerInfo.Tank)<1) return;
        CControls.kalkan.SetActive(true);
        StartCoroutine(BoostSayac());
        if (TempTank < 1)
            SpawnCars.Instance.PlayerInfo.Tank--;
        else TempTank--;
        GucDegisti();
    }

    /// <summary>
    /// The fill grows 0.006 per step with a 0.0348 s realtime wait, so about 167 steps give roughly
    /// 5.8 s of boost. The loop ends when the fill reaches 1.
    /// </summary>
    IEnumerator BoostSayac()
    {
        Guc.fillAmount = 0f;
        Guc1.fillAmount = 0;
        float adim = .006f;
        GucBas = true;
        rcc.NoS = 1000;
        while(Guc.fillAmount < 1)
        {
            rcc.boostInput = 1;
            Guc.fillAmount += adim;
            Guc1.fillAmount += adim;
            gc1.pressing = true;
            yield return new WaitForSecondsRealtime(adim*5.8f);
        }
        rcc.NoS = 0;
        rcc.boostInput = 0;
        CControls.kalkan.SetActive(false);
        gc1.pressing = false;
        gc2.pressing = false;
        GucBas = false;
    }

    public void DevamEt()
    {
        Sag.pressing = Sol.pressing = false;
        Sag.input = Sol.input = 0;
        RoadSpawn.Instance.GameOV.SetActive(false);
        // Setting GucBas blocks manual boosts until the continue countdown's own boost finishes
        // and clears the flag.
        GucBas = true;
        Time.timeScale = 1f;
        // Zeroes the velocity so the car does not carry its crash speed into the restart.
        car.GetComponent<Rigidbody>().velocity = new Vector3();
        StartCoroutine(Sayac(true));
    }

    /// <summary>
    /// Shows the banner ad and restores normal time when the manager is disabled.
    /// </summary>
    private void OnDisable()
    {
        ReklamAlim.Instance.ReklamAc(ReklamAlim.ReklamTip.Banner);
        Time.timeScale = 1f;
    }
    private void OnEnable()
    {
        ReklamAlim.Instance.ReklamKapat();
	}

    private void OnDestroy()
    {
		Time.timeScale = 1f;
    }

    /// <summary>
    /// Counts magnettime down once per real second, then turns the magnet off.
    /// </summary>
    IEnumerator MagnetTimer()
    {
        while (magnettime > 0)
        {
            magnettime--;

            yield return new WaitForSecondsRealtime(1f);
        }
        MagnetAktif = false;
        CControls.magnet.SetActive(false);
    }
    /// <summary>
    /// A first pickup gives 6 s. A pickup while the magnet is active adds 6 s, so 2 s left becomes
    /// 8 s.
    /// </summary>
    public void MagnetControl()
    {
		if (!MagnetAktif)
		{
			CControls.magnet.SetActive(true);
			MagnetAktif = true;
			magnettime = 6f;
			StartCoroutine(MagnetTimer());
		}
		else
		{
			magnettime += 6f;
		}
	}
}
