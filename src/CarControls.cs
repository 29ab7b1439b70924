/*
 * Reacts when the player's car enters a trigger: every trigger is first handed to RoadSpawn, then
 * coin, tank and magnet pickups are applied.
 */
using UnityEngine;
using TMPro;
using PathologicalGames;

public class CarControls : MonoBehaviour
{
    public GameObject sesler;
    public GameObject kalkan;
    public GameObject magnet;
    public TextMeshPro Plaka;

    void OnTriggerEnter(Collider col)
    {
        RoadSpawn.Instance.TriggerEnt(col);
        // Pickups from the "Coinler" pool are taken and despawned.
        SpawnPool coinler = PoolManager.Pools["Coinler"];
        if (col.CompareTag("Coin"))
        {
            SpawnCars.Instance.PuanVer(50);
            // The coin sound plays from a new source made under sesler.
            RCC_CreateAudioSource.NewAudioSource(sesler, "CoinSes", 0, 0, 1, OyunManager.Instance.CoinSes, false, true, true);
            coinler.Spawn(RoadSpawn.Instance.CoinEfekt, col.transform.position, Quaternion.identity);
        }
        else if (col.CompareTag("Tank"))
        {
            OyunManager.Instance.TempTank++;
            OyunManager.Instance.GucDegisti();
            coinler.Spawn(RoadSpawn.Instance.TankEfekt, col.transform.position, Quaternion.identity);
        }
        else if (col.CompareTag("Magnet"))
        {
            OyunManager.Instance.MagnetControl();
        }
        else
        {
            // Any other tag returns here, so only pickups reach the despawn below.
            return;
        }
        coinler.Despawn(col.transform);
    }
}
