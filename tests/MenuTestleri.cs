/*
 * Menu-scene tests that start the game through Deneme, drive it with scripted commands and check
 * both the printed screen dumps and live objects or PlayerPrefs. Splitting the output on "Sahne: "
 * leaves the text before the first dump in chunk 0, so ekran[1] is the first "ekran" dump,
 * ekran[2] the second, and so on. Singletons, PlayerPrefs and the store flag are static, so each
 * test begins with Deneme.Baslat, which also disables parallel runs. Deneme.Komut continues the
 * same game without restarting it.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTestleri
{
    [Fact]
    public void J1_IlkAcilistaDilSorulur_SonrakiAcilisMenuyeGider()
    {
        // dil: null stores no language, so Loading shows its DilSec question until DilSecti saves
        // the choice.
        string[] ekran = Deneme.Baslat("bekle 4; ekran; Loading.DilSecti true; bekle 4; ekran", dil: null).Split("Sahne: ");
        Assert.StartsWith("Loading", ekran[1]);
        Assert.Contains("Loading/DilSec", ekran[1]);
        Assert.StartsWith("AnaMenu", ekran[2]);
        Assert.True(RCC_PlayerPrefsX.GetBool("Dil"));

        // YenidenBaslat keeps the PlayerPrefs file, so the stored Dil skips the question.
        ekran = Deneme.YenidenBaslat("ekran; bekle 4").Split("Sahne: ");
        Assert.DoesNotContain("DilSec", ekran[1]);
        Assert.Equal("AnaMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J2_MenuButonuPaneliAcarKapatir_BaskaMenuOncekiniKapatir()
    {
        // Each button prints as [colour fillAmount], with green marking the open panel. A second
        // click on PistSecButon closes its panel. Yok.Metot and "tikla Yok" name nothing, and each
        // prints "Nesne ya da metot yok" once, so the last chunk splits into three pieces.
        string[] ekran = Deneme.Baslat("bekle 4; tikla MarketButon; ekran; tikla PistSecButon; ekran; tikla PistSecButon; ekran; Yok.Metot; tikla Yok").Split("Sahne: ");
        Assert.Contains("MenuManager/Market/Fiyat0", ekran[1]);
        Assert.Contains("MenuManager/MarketButon [RGBA(0, 1, 0, 1) 1]", ekran[1]);
        Assert.DoesNotContain("MenuManager/Market/", ekran[2]);
        Assert.Contains("MenuManager/MarketButon [RGBA(1, 1, 1, 1) 1]", ekran[2]);
        Assert.Contains("MenuManager/PistSec/Model", ekran[2]);
        Assert.Contains("MenuManager/PistSecButon [RGBA(0, 1, 0, 1) 1]", ekran[2]);
        Assert.DoesNotContain("MenuManager/PistSec/", ekran[3]);
        Assert.Contains("MenuManager/PistSecButon [RGBA(1, 1, 1, 1) 1]", ekran[3]);
        Assert.Equal(2, ekran[3].Split("Nesne ya da metot yok").Length - 1);
    }

    [Fact]
    public void J3_BildirimSecilenDildeUcSaniyeKalir()
    {
        // Timeline: the first message at 0 s, the second at 2 s, a dump at 4 s still shows "uc",
        // and by 5.1 s it is gone. The three seconds count from the latest message. With Dil true,
        // the first two words are the ones shown.
        string[] ekran = Deneme.Baslat("bekle 4; BilgiPanel.BilgiVer bir iki one two; ekran; bekle 2; BilgiPanel.BilgiVer uc dort three four; bekle 2; ekran; bekle 1.1; ekran", dil: true).Split("Sahne: ");
        Assert.Contains("BilgiPanel/Satir1: bir", ekran[1]);
        Assert.Contains("BilgiPanel/Satir2: iki", ekran[1]);
        Assert.Contains("BilgiPanel/Satir1: uc", ekran[2]);
        Assert.DoesNotContain("BilgiPanel", ekran[3]);
    }

    [Fact]
    public void J4_OnayPaneliSorar_ParaYetersizGosterir_Kapanir()
    {
        Deneme.Baslat();
        int secilen = 0;
        // Called directly because callbacks cannot be passed as command text. With the default dil
        // false, the second text, "Buy it?", is the one shown.
        OnayPanel.Instance.OnaySor("Alinsin mi?", "Buy it?", 100, 2, () => secilen = 1, () => secilen = 2);
        // The OnayButonC click must run the second callback (secilen = 2) and close the panel.
        string[] ekran = Deneme.Komut("ekran; tikla OnayButonC; ekran; OnayPanel.ParaYetersiz 500 true; ekran; OnayPanel.Kapat; ekran").Split("Sahne: ");
        Assert.Contains("OnayPanel/OnaySoru: Buy it?", ekran[1]);
        Assert.Contains("OnayPanel/OnayPara: 100", ekran[1]);
        Assert.Equal(2, secilen);
        Assert.DoesNotContain("OnayPanel", ekran[2]);
        Assert.Contains("OnayPanel/CoinP", ekran[3]);
        Assert.Contains("OnayPanel/FiyatC: 500", ekran[3]);
        // The trailing newline matches only the OnayP line itself, not OnayPara or similar lines.
        Assert.DoesNotContain("OnayPanel/OnayP\n", ekran[3]);
        Assert.DoesNotContain("OnayPanel", ekran[4]);
    }

    [Fact]
    public void J11_MagazaFiyatlariGosterir_OdenmeyenAlimAltinVermez_OdenenVerir()
    {
        // With no store controller, prices read "fiyat yok" and purchases fail, so the sample
        // save's 5 gold stays.
        string cikti = Deneme.Baslat("bekle 4; tikla MarketButon; Market.SatinAl 0; ekran");
        Assert.Contains("MenuManager/Market/Fiyat3: fiyat yok (magaza yok)", cikti);
        Assert.Contains("Ürün Alınamadı.gold_10", cikti);
        Assert.Equal(5, SpawnCars.Instance.PlayerInfo.Coin);
        // Reset in finally so later tests see the default refusing store. Product 1 adds 50 gold,
        // giving 5 + 50 = 55, which is also saved under OyuncuVerisi.
        UnityPurchasing.OdemeKabul = true;
        try { cikti = Deneme.Komut("Market.SatinAl 1; ekran"); }
        finally { UnityPurchasing.OdemeKabul = false; }
        Assert.Contains("Anaveriler/Coin: 55", cikti);
        Assert.Contains("BilgiPanel/Satir1: 50 Gold Purchased", cikti);
        Assert.Contains("\"Coin\":55", PlayerPrefs.GetString("OyuncuVerisi"));

        // Feeding a priced store shows "$0.99" as "0.99 USD" and "1,99 €" as "1,99 EUR": the
        // symbol is dropped and the ISO code is appended.
        Object.FindObjectOfType<Market>().OnInitialized(new FiyatliMagaza(), null);
        cikti = Deneme.Komut("ekran");
        Assert.Contains("MenuManager/Market/Fiyat0: 0.99 USD", cikti);
        Assert.Contains("MenuManager/Market/Fiyat1: 1,99 EUR", cikti);
    }

    // A store whose prices put the currency symbol before and after the number.
    class FiyatliMagaza : IStoreController
    {
        /// <summary>
        /// Array order gives Fiyat0 and Fiyat1.
        /// </summary>
        public ProductCollection products { get; } = new ProductCollection { all = new[] { ("$0.99", "USD"), ("1,99 €", "EUR") }.Select(f => new Product { metadata = new ProductMetadata { localizedPriceString = f.Item1, isoCurrencyCode = f.Item2 } }).ToArray() };
        public void InitiatePurchase(Product product) { }
    }

    [Fact]
    public void J12_ParaVeAltinGosterilir_AnaArabaVarsaMenudeDurur()
    {
        // The sample save holds 1000, so 1000 + 250 = 1250. The survival of that value across
        // YenidenBaslat shows that ParaVer saves. The owned car is held kinematic in the menu.
        string cikti = Deneme.Baslat("bekle 4; Anaveriler.ParaVer 250; ekran");
        Assert.Contains("Anaveriler/Para: 1250", cikti);
        Assert.Contains("Anaveriler/Coin: 5", cikti);
        Assert.Contains("SpawnCars/Araba0/Plaka: RACER01", cikti);
        Assert.True(SpawnCars.Instance.Arabalar[0].Araba.GetComponent<Rigidbody>().isKinematic);
        Assert.Contains("Anaveriler/Para: 1250", Deneme.YenidenBaslat("bekle 4; ekran"));

        // Without the sample save, money is 0 and no car is spawned.
        cikti = Deneme.Baslat("bekle 4; ekran", ornek: false);
        Assert.Contains("Anaveriler/Para: 0", cikti);
        Assert.DoesNotContain("Araba0", cikti);
    }

    [Fact]
    public void J13_PistSecimi_ArabasizGaleriye_ArabaylaYarisa()
    {
        // With no car, track selection shows a message and opens the gallery instead.
        string cikti = Deneme.Baslat("bekle 4; tikla PistSecButon; ekran", ornek: false);
        Assert.Contains("BilgiPanel/Satir1: You don't have any car!", cikti);
        Assert.Contains("MenuManager/Galeri", cikti);

        // PistAc 1 loads the Single scene and stores Map = 1.
        cikti = Deneme.Baslat("bekle 4; tikla PistSecButon; ekran; PistSec.PistAc 1; bekle 4");
        Assert.Contains("MenuManager/PistSec/Model: Sahin", cikti);
        Assert.Equal("Single", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("Map"));
    }

    [Fact]
    public void J14_PlakaDegisir_BosPlakaKaydedilmez()
    {
        // The third dump still shows "34 ABC 01", so an empty plate is not saved.
        string[] ekran = Deneme.Baslat("bekle 4; Plaka.SetActive true; ekran; yaz plk 34 ABC 01; Plaka.Kaydet; ekran; Plaka.SetActive true; yaz plk; Plaka.Kaydet; ekran").Split("Sahne: ");
        Assert.Contains("Plaka/plk: RACER01", ekran[1]);
        Assert.Contains("SpawnCars/Araba0/Plaka: 34 ABC 01", ekran[2]);
        Assert.DoesNotContain("Plaka/plk", ekran[2]);
        Assert.Contains("SpawnCars/Araba0/Plaka: 34 ABC 01", ekran[3]);
        Assert.Equal("34 ABC 01", SpawnCars.Instance.PlayerInfo.JIndex().plaka);
    }

    [Fact]
    public void J15_SuspansiyonAyari_ArabayaVeKayda()
    {
        // Modes 0, 1 and 2 pick camber, suspension distance and spacer (ModYazi reads SPACER after
        // mode 2). The same four values must reach the active car and the saved Susps.
        string cikti = Deneme.Baslat("bekle 4; Camber.SetActive true; Camber.Oklar 0; Camber.Oklar 3; Camber.ModDegis 1; Camber.Oklar 0; Camber.ModDegis 2; Camber.Oklar 2; ekran; Camber.SetActive false");
        RCC_CarControllerV3 araba = RCC_SceneManager.Instance.activePlayerVehicle;
        Assert.Equal((0.5f, -0.5f, 0.02f, 0.02f), (araba.frontCamber, araba.rearCamber, araba.suspensionDistance, araba.rearSpacer));
        Assert.Contains("Camber/ModYazi: SPACER", cikti);
        Susps s = SpawnCars.Instance.PlayerInfo.JIndex().suspansiyon;
        Assert.Equal((0.5f, -0.5f, 0.02f, 0.02f), (s.OnCamb, s.ArkaCamb, s.Coil, s.ArkaSpacer));
    }

    [Fact]
    public void Kural_SuspansiyonAdimlariVeSinirlari()
    {
        Deneme.Baslat("bekle 4; Camber.SetActive true");
        Camber camber = Object.FindObjectOfType<Camber>();
        // Thirty presses each way push camber to its 12 and -12 limits. Twenty presses in modes 1
        // and 2 reach -0.1 suspension distance and 0.2 front spacer, where the values are clamped.
        for (int i = 0; i < 30; i++) { camber.Oklar(0); camber.Oklar(3); }
        camber.ModDegis(1);
        for (int i = 0; i < 20; i++) camber.Oklar(1);
        camber.ModDegis(2);
        for (int i = 0; i < 20; i++) camber.Oklar(0);
        RCC_CarControllerV3 araba = RCC_SceneManager.Instance.activePlayerVehicle;
        Assert.Equal((12f, -12f, -0.1f, 0.2f), (araba.frontCamber, araba.rearCamber, araba.suspensionDistance, araba.frontSpacer));
    }

    [Fact]
    public void J16_MuzikCalarSiradakineGecerDurur_SesCalar()
    {
        Deneme.Baslat("bekle 4; SoundManager.MuzikCal; bekle 1");
        AudioSource muzik = SoundManager.Instance.Muzik;
        AudioClip ilk = muzik.clip;
        Assert.True(muzik.isPlaying);
        // After 31 s the first clip has ended and another has started.
        Deneme.Komut("bekle 31");
        Assert.True(muzik.isPlaying);
        Assert.NotEqual(ilk, muzik.clip);
        Deneme.Komut("SoundManager.MuzikDur; SoundManager.SesCal tik");
        Assert.False(muzik.isPlaying);
        // Sound effects play through the single AudioSource under the main camera. SesDur mutes by
        // setting AudioListener.volume to 0.
        Assert.True(Camera.main.gameObject.GetComponentsInChildren<AudioSource>().Single().isPlaying);
        Deneme.Komut("SoundManager.SesDur");
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void J26_KayitVeArabaVerisiYardimcilari()
    {
        // Car 1 has no data until Ekle. Ekle shares the spawned car's Suspansiyon object rather
        // than a copy.
        Deneme.Baslat(ornek: false);
        PlayerJSonData veri = SpawnCars.Instance.PlayerInfo;
        Assert.Null(veri.JIndex(1));
        veri.Ekle(1, 2, Color.red);
        ArabaDatalar araba = veri.JIndex(1);
        Assert.Same(SpawnCars.Instance.Arabalar[1].Suspansiyon, araba.suspansiyon);
        araba.JantEkle(3, Color.red);
        araba.JantRenk(3, Color.black);
        // Setting a colour on the unowned rim 4 adds it, while reading the unowned rim 5 gives
        // white.
        araba.JantRenk(4, Color.green);
        Assert.True(araba.CheckJant(3) && araba.CheckJant(4) && !araba.CheckJant(5));
        Assert.Equal(Color.black, araba.JantRenk(3));
        Assert.Equal(Color.white, araba.JantRenk(5));
        SpawnCars.Instance.SavePlayerData();

        // After saving and restarting, car 1 is owned and car 0 is not.
        Deneme.YenidenBaslat();
        Assert.True(SpawnCars.Instance.Arabalar[1].Aldi);
        Assert.False(SpawnCars.Instance.Arabalar[0].Aldi);
        Assert.Equal(Color.green, SpawnCars.Instance.PlayerInfo.JIndex(1).JantRenk(4));
    }
}
