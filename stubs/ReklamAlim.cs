// Stand-in for the ad service. No ad network is reachable here, so no ad is ever loaded: a request is logged and answered false.
using UnityEngine;

public class ReklamAlim
{
    public static ReklamAlim Instance { get; } = new ReklamAlim();

    public enum ReklamTip { Gecmeli, Odullu, Banner }

    public bool ReklamAc(ReklamTip tip)
    {
        Debug.Log("Reklam istendi: " + tip + " (reklam agi yok)");
        return false;
    }

    public void ReklamKapat()
    {
        Debug.Log("Reklam kapatildi");
    }
}
