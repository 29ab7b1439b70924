/*
 * Keeps one BilgiPanel reachable through a lazily found static instance and uses it as a
 * short-lived notice box. BilgiVer fills two child labels, choosing between two string pairs by a
 * stored flag, shows the panel and restarts a three-second coroutine that hides it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BilgiPanel : MonoBehaviour
{
    //Instance**********************
    static BilgiPanel instance=null;
    public static BilgiPanel Instance
    {
        get
        {
            if (instance != null)
            {

                return instance;
            }
            instance = FindObjectOfType<BilgiPanel>();

            if (instance == null)
            {

                Debug.LogError("BilgiPanel Yok");

            }
            return instance;
        }

    }
    //**********************
    void Awake()
    {
        // The first instance to wake becomes the shared one, and later copies destroy their whole
        // GameObject; either way the panel starts hidden.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            
            Destroy(this.gameObject);
        }
        gameObject.SetActive(false);

    }

    public void BilgiVer(string satir1,string satir2,string en1,string en2) {
        gameObject.SetActive(true);

        // Child 0 takes the first line and child 1 the second, and each needs a TextMeshProUGUI;
        // satir1 and satir2 are used when the flag Dil is true, otherwise en1 and en2.
        transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = RCC_PlayerPrefsX.GetBool("Dil") ? satir1 : en1;
        transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = RCC_PlayerPrefsX.GetBool("Dil") ? satir2 : en2;
        // Each notice stays 3 seconds from its own call.
        if (kapatma != null) StopCoroutine(kapatma);
        kapatma = StartCoroutine(BilgiKapat());
    }
    Coroutine kapatma;
    IEnumerator BilgiKapat() {
        yield return new WaitForSeconds(3);
        gameObject.SetActive(false);
    }
}
