// Stand-in for the bought vehicle asset (RCC): only the members the game's scripts call. The car has no physics:
// while its engine runs and it is not kinematic, it holds its top speed and drives straight ahead on z.
using System.Linq;
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float maxspeed = 200, speed, boostInput, NoS;
    public int totalGears = 6;
    public bool permanentGas, engineRunning;
    public float frontCamber, rearCamber, suspensionDistance, frontSpacer, rearSpacer;

    /// <summary>
    /// instantStart is ignored and the engine runs at once; in RCC, false starts it after a delay.
    /// </summary>
    public void StartEngine(bool instantStart) { engineRunning = true; }
    public void KillEngine() { engineRunning = false; }

    void Update()
    {
        speed = engineRunning && !GetComponent<Rigidbody>().isKinematic ? maxspeed : 0;
        Vector3 p = transform.position;
        p.z += speed / 3.6f * Time.deltaTime;
        transform.position = p;
    }
}

public static class RCC_Customization
{
    /// <summary>
    /// Only stores the angle on the car; RCC applies it to the wheel colliders.
    /// </summary>
    public static void SetCamber(RCC_CarControllerV3 car, float camberAngle, bool front)
    {
        if (front) car.frontCamber = camberAngle; else car.rearCamber = camberAngle;
    }
    public static void SetAllDistance(RCC_CarControllerV3 car, float distance) { car.suspensionDistance = distance; }
    public static void SetSpacer(RCC_CarControllerV3 car, float spacer, bool front)
    {
        if (front) car.frontSpacer = spacer; else car.rearSpacer = spacer;
    }
}

public class RCC_SceneManager
{
    public static RCC_SceneManager Instance { get; } = new RCC_SceneManager();
    public RCC_CarControllerV3 activePlayerVehicle;
    public RCC_Camera activePlayerCamera;
}

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode { TPS, TOP }
    public CameraMode cameraMode;

    public void ChangeCamera(CameraMode mode) { cameraMode = mode; }
    void OnEnable() { RCC_SceneManager.Instance.activePlayerCamera = this; }
}

public class RCC_UIController : MonoBehaviour
{
    public bool pressing;
    public float input;
}

public class RCC_Settings
{
    public static RCC_Settings Instance { get; } = new RCC_Settings();
    public enum MobileController { TouchScreen, Gyro }
    public MobileController mobileController;
}

public static class RCC
{
    public static void SetMobileController(RCC_Settings.MobileController mobileController) { RCC_Settings.Instance.mobileController = mobileController; }
}

public static class RCC_CreateAudioSource
{
    /// <summary>
    /// minDistance, maxDistance and volume are ignored in this stub, unlike RCC, which sets them on
    /// the new source.
    /// </summary>
    public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float maxDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished)
    {
        AudioSource source = new GameObject(audioName).AddComponent<AudioSource>();
        source.transform.SetParent(go.transform);
        source.clip = audioClip;
        source.loop = loop;
        if (playNow) source.Play();
        if (destroyAfterFinished) Object.Destroy(source.gameObject, audioClip.length);
        return source;
    }
}

public static class RCC_PlayerPrefsX
{
    public static void SetBool(string name, bool value) { PlayerPrefs.SetInt(name, value ? 1 : 0); }
    public static bool GetBool(string name, bool defaultValue = false) { return PlayerPrefs.HasKey(name) ? PlayerPrefs.GetInt(name) == 1 : defaultValue; }
    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        if (!PlayerPrefs.HasKey(key)) return Enumerable.Repeat(defaultValue, defaultSize).ToArray();
        return System.Array.ConvertAll(PlayerPrefs.GetString(key).Split(','), int.Parse);
    }
}

// The multiplayer server is not rebuilt: the call is only logged.
public class RCC_UNetNetwork : MonoBehaviour
{
    public void CmdGameOver() { Debug.Log("RCC_UNetNetwork: CmdGameOver (cok oyunculu sunucu yok)"); }
}
