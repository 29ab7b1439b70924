/*
 * Sends a feedback message as a query-string request when the input is not empty, then shows a
 * thank-you notice through BilgiPanel if the reply contains "basarili".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
public class BizeYaz : MonoBehaviour
{
    public Dropdown Konu;
    public InputField Yazi;

    public void Gonder()
    {
        if (!string.IsNullOrEmpty(Yazi.text))
            StartCoroutine(YazGonder());
    }
    IEnumerator YazGonder()
    {
        string post_url;
        // Signed-in users send their escaped name and the selected Dropdown index; otherwise the
        // nick is fixed and no topic is sent.
        if (RCC_PlayerPrefsX.GetBool("Giris", false))
            post_url = PhpSQL.BizeyazURL + "nick=" + WWW.EscapeURL(SpawnCars.Instance.SQLData.isim) + "&konu=" + Konu.value +"&yazi=" + WWW.EscapeURL(Yazi.text);
        else
            post_url = PhpSQL.BizeyazURL + "nick=isimsiz" + "&yazi=" + WWW.EscapeURL(Yazi.text);

        WWW hs_post = new WWW(post_url);
        yield return hs_post;

        // An error or a reply containing "hata" is only logged. A reply that matches neither that
        // nor "basarili" produces no feedback.
        if (hs_post.error != null || hs_post.text.Contains("hata"))
        {
            Debug.Log("Veritabanina baglanirken hata olustu. || " + hs_post.error);
        }
        else
            if (hs_post.text.Contains("basarili"))
            BilgiPanel.Instance.BilgiVer("Yazin bize ulasti. Tesekkurler!", string.Empty, "Thanks for feedback!", string.Empty);

    }
}
