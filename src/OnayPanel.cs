/*
 * Modal confirmation panel with three sub-panels. One asks the player to confirm a purchase priced
 * in money and coins; the other two say money or coins are insufficient. Awake registers the
 * singleton and hides the object. Each call activates it, waits for OnEnable to set acildi, then
 * shows exactly one sub-panel; Kapat hides all of them and the panel itself.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class OnayPanel : MonoBehaviour
{
    private static OnayPanel instance = null;
    public GameObject CoinP;
    public GameObject ParaP;
    public GameObject OnayP;

    public TextMeshProUGUI OnaySoru;
    public TextMeshProUGUI OnayPara;
    public TextMeshProUGUI OnayCoin;

    public Button OnayButonP;
    public Button OnayButonC;

    public TextMeshProUGUI Fiyat;
    public TextMeshProUGUI FiyatC;

    bool acildi;
    public static OnayPanel Instance
    {
        get
        {
            if (instance != null)
            {
                return instance;
            }
            instance = FindObjectOfType<OnayPanel>();

            if (instance == null)
            {
                Debug.LogError("OnayPanel Yok");
            }
            return instance;
        }
    }
    private void OnEnable()
    {
        acildi = true;
    }
    private void OnDisable()
    {
        acildi = false;
    }
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        // Starts hidden; the first call to ParaYetersiz or OnaySor shows it.
        gameObject.SetActive(false);
    }
    public void ParaYetersiz(int fiyat,bool coin)
    {
        Instance.gameObject.SetActive(true);
        // Loops until OnEnable has set acildi after the activation above.
        while(!acildi)
        {
        }
        // coin false shows the money panel with Fiyat, true the coin panel with FiyatC.
        if (!coin)
        {
            Fiyat.text = fiyat.ToString();
            ParaP.SetActive(true);
            CoinP.SetActive(false);
            OnayP.SetActive(false);
        }
        else
        {
            FiyatC.text = fiyat.ToString();
            CoinP.SetActive(true);
            ParaP.SetActive(false);
            OnayP.SetActive(false);
        }
    }
    public void Kapat()
    {
        CoinP.SetActive(false);
        ParaP.SetActive(false);
        OnayP.SetActive(false);
        Instance.gameObject.SetActive(false);
    }
    public void OnaySor(string soru,string soruen,int fiyat,int coin,UnityAction paracall,UnityAction coincall)
    {
        Instance.gameObject.SetActive(true);
        while(!acildi)
        {
        }
            CoinP.SetActive(false);
            ParaP.SetActive(false);
            OnayP.SetActive(true);

            OnayPara.text = fiyat.ToString();
            OnayCoin.text = coin.ToString();
            // Dil true picks soru, false the soruen text.
            OnaySoru.text = RCC_PlayerPrefsX.GetBool("Dil") ? soru : soruen;



        // Clearing first keeps callbacks from earlier questions off the buttons. Listeners run in
        // the order added, so the panel closes before coincall or paracall runs.
        OnayButonC.onClick.RemoveAllListeners();
        OnayButonP.onClick.RemoveAllListeners();
        OnayButonC.onClick.AddListener(() =>
        {
            Kapat();
        });
        OnayButonP.onClick.AddListener(() =>
        {
            Kapat();
        });
        OnayButonC.onClick.AddListener(coincall);
        OnayButonP.onClick.AddListener(paracall);
        
    }
}
