/*
 * Starts races with Deneme.Yaris and checks the car, spawned road pieces, pickups, power use, the
 * game-over panel, the pause menu and saved road options. Later Deneme.Komut calls continue the
 * same session, so timeScale, PlayerInfo and RoadSpawn state carry across the calls within one
 * test. Konumlar reads positions back from the scene, and Mesafe reads the distance from one ekran
 * dump.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class YarisTestleri
{
    /// <summary>
    /// Returns the sorted z positions of objects with exactly this name that have a Collider;
    /// same-named objects without one are not counted. Sorting lets the result be compared with
    /// fixed arrays.
    /// </summary>
    static float[] Konumlar(string ad)
    {
        return Motor.Nesneler().Where(g => g.name == ad && g.GetComponent<Collider>() != null).Select(g => g.transform.position.z).OrderBy(z => z).ToArray();
    }

    /// <summary>
    /// Takes the first number after Canvas/Mesafe: in a single dump.
    /// </summary>
    static float Mesafe(string ekran) { return float.Parse(Regex.Match(ekran, @"Canvas/Mesafe: ([\d.]+)").Groups[1].Value); }

    [Fact]
    public void J17_YarisBaslar_GeriSayimdanSonraAraba_Serbest()
    {
        string cikti = Deneme.Yaris("ekran");
        Transform araba = OyunManager.Instance.car;
        Assert.Contains("Canvas/CountDown", cikti);
        // During the countdown the car is kinematic with maxspeed 80; the two roads sit at z 0 and
        // 169.5, one road length apart.
        Assert.True(araba.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(80, OyunManager.Instance.rcc.maxspeed);
        Assert.Equal(new[] { 0, 169.5f }, Konumlar("Yol"));
        Assert.Equal(2, Konumlar("Tuzak").Length);
        // Seven more seconds end the countdown: the panel goes, the car is no longer kinematic and
        // maxspeed rises to 180.
        Assert.DoesNotContain("Canvas/CountDown", Deneme.Komut("bekle 7; ekran"));
        Assert.False(araba.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(180, OyunManager.Instance.rcc.maxspeed);
    }

    [Fact]
    public void J18_YolIlerler_HizVeMesafeGosterilir()
    {
        string[] ekran = Deneme.Yaris("bekle 8; ekran; temas Son; temas Gecti; temas Cevirme; bekle 2; ekran").Split("Sahne: ");
        Assert.Contains("Canvas/KMH: 180", ekran[1]);
        // Distance must grow between the two dumps. One Gecti contact should give a score of 100
        // and a best of 100.
        Assert.True(Mesafe(ekran[2]) > Mesafe(ekran[1]));
        Assert.Contains("Canvas/Skor: 100", ekran[2]);
        Assert.Contains("Canvas/Best: 100", ekran[2]);
        Assert.Contains("Canvas/SirenK", ekran[2]);
        Assert.DoesNotContain("Canvas/BaslangicObjeler", ekran[2]);
        Assert.Equal(RCC_Camera.CameraMode.TOP, RCC_SceneManager.Instance.activePlayerCamera.cameraMode);
        Assert.Equal((1, 1), (RoadSpawn.Instance.seviye, RoadSpawn.Instance.tseviye));
    }

    [Fact]
    public void Kural_YolVeTuzakUcluHalkada()
    {
        Deneme.Yaris("temas Son; temas Son; temas Son; temas Son; temas Gecti; temas Gecti; temas Gecti; temas Gecti");
        // After four Son and four Gecti contacts the spawned list still has 3 entries, and Yol and
        // Agac colliders are expected at 4 × 169.5 = 678 and 5 × 169.5 = 847.5.
        Assert.Equal(3, RoadSpawn.Instance.spawnedObjects.Count);
        Assert.Equal(new[] { 4 * 169.5f, 5 * 169.5f }, Konumlar("Yol"));
        Assert.Equal(new[] { 4 * 169.5f, 5 * 169.5f }, Konumlar("Agac"));
        float[] tuzaklar = Konumlar("Tuzak");
        Assert.Equal(2, tuzaklar.Length);
        // Traps are expected 60 apart from 160, each 25 to 40 past its step, so 425–440 for step 4
        // and 485–500 for step 5.
        Assert.InRange(tuzaklar[0], 160 + 4 * 60 + 25, 160 + 4 * 60 + 40);
        Assert.InRange(tuzaklar[1], 160 + 5 * 60 + 25, 160 + 5 * 60 + 40);
    }

    [Fact]
    public void J19_AltinTankMiknatisAlinir_MiknatisSuresiUzar()
    {
        string[] ekran = Deneme.Yaris("temas Gecti; ekran; temas Coin; temas Tank; temas Magnet; OyunManager.MagnetControl; ekran", 5).Split("Sahne: ");
        Assert.Contains("Canvas/Tank: 2", ekran[1]);
        Assert.Contains("Canvas/Skor: 150", ekran[2]);
        Assert.Contains("Canvas/Tank: 3", ekran[2]);
        Assert.Contains("Coinler/CoinEfekt", ekran[2]);
        Assert.Contains("Coinler/TankEfekt", ekran[2]);
        Assert.Contains("SpawnCars/Araba0/sesler/CoinSes", ekran[2]);
        // Splitting gives one more part than there are matches, so this checks that exactly one
        // Coinler/Coin line is gone after the coin pickup.
        Assert.Equal(ekran[1].Split("Coinler/Coin\n").Length - 2, ekran[2].Split("Coinler/Coin\n").Length - 1);
        Assert.DoesNotContain("Coinler/Magnet", ekran[2]);
        Assert.Contains("SpawnCars/Araba0/magnet", ekran[2]);
        // After MagnetControl, the magnet must still be on the car 7 seconds later and gone after
        // 13.
        Assert.Contains("SpawnCars/Araba0/magnet", Deneme.Komut("bekle 7; ekran"));
        Assert.DoesNotContain("SpawnCars/Araba0/magnet", Deneme.Komut("bekle 6; ekran"));
    }

    [Fact]
    public void J20_GucOncekiTurunTankiniHarcar_SonraKayitliyi()
    {
        string cikti = Deneme.Yaris("temas Tank; OyunManager.GucBasti; OyunManager.GucBasti; ekran");
        Assert.Contains("SpawnCars/Araba0/kalkan", cikti);
        // The first GucBasti spends the tank picked up this race. The second comes while the
        // shield is up and spends nothing, so the saved Tank stays 2.
        Assert.Equal((0, 2), (OyunManager.Instance.TempTank, SpawnCars.Instance.PlayerInfo.Tank));
        Assert.DoesNotContain("SpawnCars/Araba0/kalkan", Deneme.Komut("bekle 7; ekran"));
        // Once the shield ends, a press takes a saved tank (2 to 1); with none left, GucBas stays
        // false.
        Assert.Contains("Canvas/Tank: 1", Deneme.Komut("OyunManager.GucBasti; bekle 7; ekran"));
        SpawnCars.Instance.PlayerInfo.Tank = 0;
        Deneme.Komut("OyunManager.GucBasti");
        Assert.False(OyunManager.Instance.GucBas);
    }

    [Fact]
    public void J21_TuzagaCarpmaOyunuBitirir_GucAcikkenBitirmez()
    {
        // A trap hit while the power is on does not end the race. Seven seconds later a hit does,
        // setting timeScale to 0 and stopping the engine.
        Assert.DoesNotContain("Canvas/GameOver", Deneme.Yaris("OyunManager.GucBasti; temas Tuzak; ekran"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("Canvas/GameOver", Deneme.Komut("bekle 7; temas Tuzak; ekran"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(OyunManager.Instance.rcc.engineRunning);
    }

    [Fact]
    public void J22_OyunSonuPaneli_AltinlaDevam_MenuyeDonus()
    {
        string[] ekran = Deneme.Baslat("bekle 4; yaz Nick j22; yaz Sifre gizli; PhpSQL.ButonBasti false; PistSec.PistAc 0; bekle 4; temas Gecti; temas Tuzak; bekle 0.1; ekran; GameOver.Butonlar 1; ekran; GameOver.Butonlar 0; ekran").Split("Sahne: ");
        Assert.Contains("Canvas/GameOver/Puan: 100", ekran[1]);
        Assert.Contains("Canvas/GameOver/EPuan: 100", ekran[1]);
        // One passed section gives 100 points, 7 Para and no coin.
        Assert.Contains("Canvas/GameOver/Para: 7", ekran[1]);
        Assert.Contains("Canvas/GameOver/Coin: 0", ekran[1]);
        Assert.Matches(@"Canvas/GameOver/Siralama: \d+/\d+", ekran[1]);
        // Button 1 only shows a warning; button 0 then resumes with Coin at 4 and time running.
        Assert.Contains("Canvas/GameOver/Uyari", ekran[2]);
        Assert.DoesNotContain("Canvas/GameOver", ekran[3]);
        Assert.Equal((4, 1f), (SpawnCars.Instance.PlayerInfo.Coin, Time.timeScale));

        SpawnCars.Instance.PlayerInfo.Coin = 0;
        // With Coin at 0, button 0 leaves the panel open. Button 2 returns to AnaMenu, and Para is
        // expected to be 1007.
        Assert.Contains("Canvas/GameOver/Puan", Deneme.Komut("bekle 13; temas Tuzak; GameOver.Butonlar 0; ekran"));
        Deneme.Komut("GameOver.Butonlar 2; bekle 4");
        Assert.Equal("AnaMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1007, SpawnCars.Instance.PlayerInfo.Para);
    }

    [Fact]
    public void Kural_OyunSonuOdulleri()
    {
        Deneme.Yaris("");
        SpawnCars.Instance.PlayerInfo.Puan = 12920;
        string cikti = Deneme.Komut("temas Son; temas Tuzak; ekran; GameOver.Butonlar 3; bekle 4");
        // 12920 points must show 1000 Para and 1 Coin. After button 3 the totals are 2000 and 6
        // and the Single scene is loaded again; 10 points give 0 Para.
        Assert.Contains("Canvas/GameOver/Para: 1000", cikti);
        Assert.Contains("Canvas/GameOver/Coin: 1", cikti);
        Assert.Equal((2000, 6), (SpawnCars.Instance.PlayerInfo.Para, SpawnCars.Instance.PlayerInfo.Coin));
        Assert.Equal("Single", SceneManager.GetActiveScene().name);

        SpawnCars.Instance.PlayerInfo.Puan = 10;
        Assert.Contains("Canvas/GameOver/Para: 0", Deneme.Komut("temas Tuzak; ekran"));
    }

    [Fact]
    public void J23_Mola_KontrolDegisir_YeniYarisSecilenKontrolle()
    {
        string[] ekran = Deneme.Yaris("Mola.SetActive true; bekle 1; ekran; Mola.KontrolDegis; ekran; Mola.Tekrar; bekle 4; Mola.SetActive true; bekle 0.1; ekran").Split("Sahne: ");
        // KontrolDegis swaps Dokun for Cevir, and the race started by Tekrar keeps Cevir, which is
        // the Gyro controller. The open pause panel holds timeScale at 0, and closing it restores
        // 1.
        Assert.Contains("Canvas/Mola/Dokun", ekran[1]);
        Assert.Contains("Canvas/Mola/Cevir", ekran[2]);
        Assert.DoesNotContain("Canvas/Mola/Dokun", ekran[2]);
        Assert.Contains("Canvas/Mola/Cevir", ekran[3]);
        Assert.Equal(RCC_Settings.MobileController.Gyro, RCC_Settings.Instance.mobileController);
        Assert.Equal(0, Time.timeScale);
        Deneme.Komut("Mola.SetActive false");
        Assert.Equal(1, Time.timeScale);
        Deneme.Komut("Mola.AnaMenu; bekle 4");
        Assert.Equal("AnaMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J24_GecilenCevreGizlenir()
    {
        string cikti = Deneme.Yaris("bekle 10; ekran");
        // After 10 seconds no dump line may contain Hata, and trees already passed under Cevre
        // must be hidden.
        Assert.DoesNotContain("Hata", cikti);
        Assert.DoesNotContain("Cevre/Agac", cikti);
    }

    [Fact]
    public void J25_YolAyarlariKaydedilir()
    {
        Deneme.Yaris("RoadSpawn.TuzakToogle true; RoadSpawn.CevreToogle false; RoadSpawn.CoinBoostToogle true");
        // CevreTg is read with a default of true, so reading false shows the key was actually
        // written.
        Assert.Equal((true, false, true), (RCC_PlayerPrefsX.GetBool("TuzakTg"), RCC_PlayerPrefsX.GetBool("CevreTg", true), RCC_PlayerPrefsX.GetBool("CBTg")));
    }
}
