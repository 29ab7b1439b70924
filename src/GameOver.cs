/*
 * Game-over panel. When enabled it mutes audio, stops the player car's engine, sometimes shows an
 * interstitial ad, and computes a score from the car score plus road level. It shows that score
 * with the money and coin rewards it is worth and, if a player name is stored, submits the best
 * score and fetches the leaderboard rank. Button handlers then either continue the run or bank the
 * rewards and load another scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;

public class GameOver : MonoBehaviour {

    public GameObject Uyari;
    public GameObject DevamR;

    public TextMeshProUGUI Puan;
    public TextMeshProUGUI EPuan;
    public TextMeshProUGUI Coin;
    public TextMeshProUGUI Mesafe;

    public Text Siralama;
    public Text Para;

    /// <summary>
    /// Combined score, set on every enable and reused by the leave buttons to pay out the rewards
    /// shown on screen.
    /// </summary>
    int puan;

    private void OnEnable()
    {
        AudioListener.volume = 0;
        OyunManager.Instance.rcc.KillEngine();

        // The ReklamIzledi flag keeps interstitials off two game overs in a row. After an ad the
        // next enable only clears the flag. Otherwise Range(0,4) yields 0–3, so an ad opens one
        // time in four.
        if (PlayerPrefs.GetInt("ReklamIzledi") == 1)
        {
            PlayerPrefs.SetInt("ReklamIzledi", 0);
        }
        else if(UnityEngine.Random.Range(0,4) == 2)
        {
            PlayerPrefs.SetInt("ReklamIzledi", 1);

            ReklamAlim.Instance.ReklamAc(ReklamAlim.ReklamTip.Gecmeli);
        }

        // For example, a car score of 5000 at level 3 gives 5000 + 240 = 5240.
        puan = SpawnCars.Instance.GetPuan(false) + RoadSpawn.Instance.seviye * 80;

        Puan.text = SpawnCars.Instance.GetPuan(false).ToString();
        EPuan.text = SpawnCars.Instance.GetPuan(true).ToString();
        // The z position is scaled by 1/1000 and shown to one decimal, so 12345 shows "12.3".
        Mesafe.text = (OyunManager.Instance.car.position.z * 0.001).ToString("f1");

        if (PlayerPrefs.HasKey("isim"))
        {
            StartCoroutine(SiraGenel());
        }

        // Integer division: 5240 gives 403 money and 0 coins, and 25000 gives 1923 money and 2
        // coins.
        int para = puan / 13;
        int coin = puan / 10000;

        Para.text = "0";
        Coin.text = "0";

        if (puan > 10)
        {
            Para.text = para.ToString();

            if (puan > 10000)
            {
                Coin.text = coin.ToString();
            }
        }

        if (OyunManager.Instance.car.GetComponent<RCC_UNetNetwork>())
            OyunManager.Instance.car.GetComponent<RCC_UNetNetwork>().CmdGameOver();
    }

    private void OnDisable()
    {
        AudioListener.volume = 1;
    }

    public void Butonlar(int tip)
    {
        if (tip == 0)
        {
            // Continuing costs one coin and does nothing when none are left.
            if (SpawnCars.Instance.PlayerInfo.Coin > 0)
            {
                OyunManager.Instance.DevamEt();
                SpawnCars.Instance.PlayerInfo.Coin -= 1;
                this.gameObject.SetActive(false);
            }
        }
        else if (tip == 1)
        {
            if (!ReklamAlim.Instance.ReklamAc(ReklamAlim.ReklamTip.Odullu))
            {
                Uyari.SetActive(true);
            }
            else
            {
                // The continue-by-ad button is disabled once the ad opens, so it cannot be
                // triggered twice.
                DevamR.GetComponent<Button>().interactable = false;
            }
        }
        else if (tip == 2)
        {
            // Rewards are credited only here and in the next branch, when the player leaves the
            // panel.
            Time.timeScale = 1;
            SpawnCars.Instance.ArabaPool.DespawnAll();
            int para = puan / 13;
            int coin = puan / 10000;
            if (puan > 10)
            {
                SpawnCars.Instance.PlayerInfo.Para += para;
                if (puan > 10000)
                {
                    SpawnCars.Instance.PlayerInfo.Coin += coin;
                }
            }
            Loading.Instance.SahneYukle("AnaMenu");
        }
        else if (tip == 3)
        {
            Time.timeScale = 1;
            SpawnCars.Instance.ArabaPool.DespawnAll();
            int para = puan / 13;
            int coin = puan / 10000;
            if (puan > 10)
            {
                SpawnCars.Instance.PlayerInfo.Para += para;
                if (puan > 10000)
                {
                    SpawnCars.Instance.PlayerInfo.Coin += coin;
                }
            }
            Loading.Instance.SahneYukle("Single");
        }
    }

    IEnumerator SiraGenel()
    {
        // The hash is built from the name, best score and a key, so the server can check the
        // submitted values.
        string hash = MD5Test.Md5Sum(PlayerPrefs.GetString("isim") + SpawnCars.Instance.PlayerInfo.EnPuan + PhpSQL.secretKey);
        WWW hs_get = new WWW(PhpSQL.addScoreURL +
        "isim=" + WWW.EscapeURL(PlayerPrefs.GetString("isim")) +
        "&score=" + SpawnCars.Instance.PlayerInfo.EnPuan + "&hash=" + hash);

        yield return hs_get;

        // Failure is either a transport error or a response body ending in "hata".
        if (hs_get.error != null || hs_get.text.EndsWith("hata"))
            print("Skor siralarken hata: " + hs_get.error);
        else
        {
            hs_get = new WWW(PhpSQL.highscoreURL +
            "?isim=" + WWW.EscapeURL(PlayerPrefs.GetString("isim")));

            yield return hs_get;

            if (hs_get.error != null || hs_get.text.EndsWith("hata"))
            {
                print("Skor siralarken hata: " + hs_get.error);
                Siralama.text = "Veritabanına bağlanılamadı";
            }
            else
            {
                // The reply is split on '|' and shown as "first/second", so at least two fields
                // are expected.
                string[] veri = hs_get.text.Split('|');

                Siralama.text = veri[0] + "/" + veri[1];
            }
        }
    }

}
