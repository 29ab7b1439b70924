/*
 * Pause screen: while enabled it freezes time, mutes audio and stops the car's sounds. Its buttons
 * switch between touch and tilt steering, restart the scene or return to the main menu. Start and
 * KontrolDegis share the Kontrol pref: 0 for touch, 1 for gyro.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Mola : MonoBehaviour
{
    public GameObject Dokun;
    public GameObject Cevir;
    public void Start()
    {
        int kontrol = PlayerPrefs.GetInt("Kontrol", 0);

        // Any stored value above 1 falls back to touch.
        if(kontrol > 1)
        {
            kontrol = 0;
        }
        if (kontrol == 0)
        {
            Dokun.SetActive(true);
            Cevir.SetActive(false);
            RCC.SetMobileController(RCC_Settings.MobileController.TouchScreen);

        }
        else if (kontrol == 1)
        {
            Dokun.SetActive(false);
            Cevir.SetActive(true);
            RCC.SetMobileController(RCC_Settings.MobileController.Gyro);
        }
    }
    public void KontrolDegis()
    {
        int kontrol = PlayerPrefs.GetInt("Kontrol", 0);

        if (kontrol > 2)
        {
            kontrol = 0;
        }
        // Toggles the mode: 1 switches to touch and stores 0, 0 switches to gyro and stores 1.
        if (kontrol == 1)
        {
            Dokun.SetActive(true);
            Cevir.SetActive(false);
            PlayerPrefs.SetInt("Kontrol", 0);
            RCC.SetMobileController(RCC_Settings.MobileController.TouchScreen);

        }
        else if (kontrol == 0)
        {
            Dokun.SetActive(false);
            Cevir.SetActive(true);
            RCC.SetMobileController(RCC_Settings.MobileController.Gyro);
            PlayerPrefs.SetInt("Kontrol", 1);
        }
    }
    public void Tekrar()
    {
        // Reloads the current scene by name through the shared loading screen.
        Loading.Instance.SahneYukle(SceneManager.GetActiveScene().name);
    }
    public void AnaMenu()
    {
        Loading.Instance.SahneYukle("AnaMenu");
    }

    private void OnEnable()
    {
		AudioListener.volume = 0;
        // Needs OyunManager's car to carry a CarControls component; every AudioSource under its
        // sound object is stopped, not just muted.
        AudioSource[] kaynaklar = OyunManager.Instance.car.GetComponent<CarControls>().sesler.GetComponentsInChildren<AudioSource>();
        for(int i = 0; i < kaynaklar.Length; i++)
        {
            kaynaklar[i].Stop();
        }
        // Time.timeScale 0 pauses the game; OnDisable restores both volume and time scale.
        Time.timeScale = 0;
    }
    private void OnDisable()
    {
		AudioListener.volume = 1;
        Time.timeScale = 1;
    }
}
