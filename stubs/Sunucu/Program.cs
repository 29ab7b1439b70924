// Stand-in for the game's score server (the /scores/*.php requests of PhpSQL, GameOver and BizeYaz).
// It is not the real server: it answers the same requests from players kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

namespace Sunucu
{
    public class Oyuncu
    {
        public int id, score, coin, ekip;
        public string isim = "", sifre = "", save = "", save2 = "";
    }

    public static class Program
    {
        // The same secret key as PhpSQL.
        const string Anahtar = "SECRET_KEY_PLACEHOLDER";
        static readonly Dictionary<string, Oyuncu> oyuncular = new Dictionary<string, Oyuncu>();
        public static readonly List<string> Mesajlar = new List<string>();

        static void Main()
        {
            string adres = Environment.GetEnvironmentVariable("SUNUCU") ?? "http://127.0.0.1:8080";
            Baslat(adres);
            Console.WriteLine("Sunucu dinliyor: " + adres);
            Thread.Sleep(Timeout.Infinite);
        }

        public static void Baslat(string adres)
        {
            var dinleyici = new HttpListener();
            dinleyici.Prefixes.Add(adres.TrimEnd('/') + "/");
            dinleyici.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext c = dinleyici.GetContext();
                    string[] url = c.Request.RawUrl.Split('?', 2);
                    var q = new NameValueCollection();
                    foreach (string parca in url.Length > 1 ? url[1].Split('&') : new string[0])
                    {
                        string[] kv = parca.Split('=', 2);
                        q.Add(HttpUtility.UrlDecode(kv[0]), kv.Length > 1 ? HttpUtility.UrlDecode(kv[1]) : "");
                    }
                    byte[] cevap = Encoding.UTF8.GetBytes(Cevap(url[0], q));
                    c.Response.OutputStream.Write(cevap);
                    c.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        static string Md5(string s) { return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(s))); }

        static string Cevap(string yol, NameValueCollection q)
        {
            lock (oyuncular)
            {
                string isim = q["isim"];
                Oyuncu o = isim != null && oyuncular.TryGetValue(isim, out Oyuncu b) ? b : null;
                List<Oyuncu> sirali = oyuncular.Values.OrderByDescending(x => x.score).ToList();
                switch (yol)
                {
                    case "/scores/register.php":
                        if (q["hash"] != Md5(isim + q["sifre"] + Anahtar)) return "hata";
                        if (o != null) return "kmevcut";
                        oyuncular[isim] = new Oyuncu { id = oyuncular.Count + 1, isim = isim, sifre = q["sifre"], score = int.Parse(q["score"]), coin = int.Parse(q["coin"]) };
                        return "basarili";
                    case "/scores/login.php":
                        if (q["hash"] != Md5(isim + q["sifre"] + Anahtar)) return "hata";
                        if (o == null || o.sifre != q["sifre"]) return "ghata";
                        return "ok[" + JsonSerializer.Serialize(o, new JsonSerializerOptions { IncludeFields = true }) + "]";
                    case "/scores/save.php":
                        if (o == null || q["hash"] != Md5(q["save"] + q["slot"] + isim + Anahtar)) return "hata";
                        if (q["slot"] == "0") o.save = q["save"] ?? ""; else o.save2 = q["save"] ?? "";
                        return "basarili";
                    case "/scores/addscore.php":
                        if (o == null || q["hash"] != Md5(isim + q["score"] + Anahtar)) return "hata";
                        o.score = Math.Max(o.score, int.Parse(q["score"]));
                        return "basarili";
                    case "/scores/display.php":
                        if (isim == null) return string.Concat(sirali.Take(100).Select(x => x.isim + "?" + x.score + "|"));
                        if (o == null) return "hata";
                        return (sirali.Count(x => x.score > o.score) + 1) + "|" + sirali.Count;
                    case "/scores/bizeyaz.php":
                        if (string.IsNullOrEmpty(q["yazi"])) return "hata";
                        string mesaj = q["nick"] + " [konu " + (q["konu"] ?? "-") + "]: " + q["yazi"];
                        Mesajlar.Add(mesaj);
                        Console.WriteLine("Bize yaz: " + mesaj);
                        return "basarili";
                }
                return "hata";
            }
        }
    }
}
