/*
 * Lets the player adjust camber, coilover height and wheel spacers of the active vehicle with
 * arrow buttons. On enable it takes the player's suspension data, each press edits one value and
 * applies it to the car at once, and on disable the data is written back to the player's entry and
 * car list.
 */
using UnityEngine;
using UnityEngine.UI;

public class Camber : MonoBehaviour
{
    public Image Cmb;
    public Image Coil;
    public Image Spacer;
    int mod=0;//to froce it to re color th icons
    public Text ModYazi;
    public Text MY2;
    RCC_CarControllerV3 car;
    Susps TempSus;
    void OnEnable()
    {
        mod = 0;
        Cmb.color = Color.red; Coil.color = Color.black; Spacer.color = Color.black;
        car = RCC_SceneManager.Instance.activePlayerVehicle;
        TempSus = SpawnCars.Instance.PlayerInfo.JIndex().suspansiyon;
    }
    /// <summary>
    /// mod 0 is camber, 1 is coilover and any other value is spacer; only the matching icon turns
    /// red, and both labels get its name.
    /// </summary>
    public void ModDegis(int mod)
    {

        this.mod = mod;
        Cmb.color = Color.black; Coil.color = Color.black; Spacer.color = Color.black;
        if (mod == 0) { Cmb.color = Color.red; MY2.text = ModYazi.text = "CAMBER"; }
        else if (mod == 1) { Coil.color = Color.red; MY2.text = ModYazi.text = "COILOVER"; }
        else { Spacer.color = Color.red; MY2.text = ModYazi.text = "SPACER"; }
    }
    public void Oklar(int buton)
    {
        //0 on mais
        //1 on eksi
        //2 arka mais
        //3 arka eksi
        float mais = 1;
        bool on = true;
        if (buton == 1 || buton == 3) mais *= -1;
        if (buton == 2 || buton == 3) on = false;


        float Deger;
        if (on)
        {
            if (mod == 0) Deger = TempSus.OnCamb;
            else if (mod == 1) Deger = TempSus.Coil;
            else Deger = TempSus.OnSpacer;
        }
        else
        {
            if (mod == 0) Deger = TempSus.ArkaCamb;
            else if (mod == 1) Deger = TempSus.Coil;
            else Deger = TempSus.ArkaSpacer;
        }
        // Camber moves 0.5 per press within -12 to 12, while coilover and spacer move 0.02 within
        // -0.1 to 0.2. For example, a front camber of 11.8 plus one step gives 12.3, which is
        // clamped to 12.
        Deger += ((mod == 0) ? .5f : .02f) * mais;
        if (Deger < ((mod == 0) ? -12f : -0.1f)) Deger = ((mod == 0) ? -12f : -0.1f);
        else if (Deger > ((mod == 0) ? 12f : 0.2f)) Deger = ((mod == 0) ? 12f : 0.2f);

        if (mod == 0)
        {
            if (on) TempSus.OnCamb = Deger;
            else TempSus.ArkaCamb = Deger;

            RCC_Customization.SetCamber(car, Deger, on);
        }
        else if (mod == 1) {
            // Coilover has a single value, so both front and rear buttons move it and it is
            // applied to all wheels.
            TempSus.Coil = Deger;
            RCC_Customization.SetAllDistance(car, Deger);
        }
        else if (mod == 2)
        {
            if (on) TempSus.OnSpacer = Deger;
            else TempSus.ArkaSpacer = Deger;
            RCC_Customization.SetSpacer(car, Deger, on);
        }
         
    }
    private void OnDisable()
    {
        // The edited suspension goes to both the player's selected entry and the car list slot at
        // AnaAraba.
        SpawnCars.Instance.PlayerInfo.JIndex().suspansiyon = TempSus;
        SpawnCars.Instance.Arabalar[SpawnCars.Instance.PlayerInfo.AnaAraba].Suspansiyon = TempSus;
    }

}
