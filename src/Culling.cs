/*
 * Hides its GameObject once the player's car, taken from OyunManager when available, has moved
 * more than 5 units past it along z, checking every two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Culling : MonoBehaviour
{
    Transform car, tra;
    Renderer rend;
    void Awake()
    {
        tra = transform;
    }
    private void OnEnable()
    {
        StartCoroutine(CullingCheck());
    }
    IEnumerator CullingCheck()
    {
        while (OyunManager.Instance == null)
            yield return new WaitForSeconds(2);

        while (OyunManager.Instance.car == null)
            yield return new WaitForSeconds(2);

        car = OyunManager.Instance.car;

        // Real-time waits keep the check running even when time scale is zero.
        while (car.position.z - 5 < tra.position.z)
            yield return new WaitForSecondsRealtime(2);

        gameObject.SetActive(false);
    }
}
