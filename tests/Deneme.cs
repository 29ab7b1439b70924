using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game afresh through the start program, with the server stand-in on a free loopback port.
public static class Deneme
{
    static Deneme()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        string adres = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        Environment.SetEnvironmentVariable("SUNUCU", adres);
        Sunucu.Program.Baslat(adres);
    }

    // ornek: the save that owns car 0; dil: the language already chosen, null on a first start.
    public static string Baslat(string komutlar = "bekle 4", bool ornek = true, bool? dil = false, int tohum = 7)
    {
        string dosya = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        if (ornek) File.Copy("ornek-kayit.json", dosya);
        Environment.SetEnvironmentVariable("PLAYERPREFS", dosya);
        Motor.Sifirla();
        if (dil != null) RCC_PlayerPrefsX.SetBool("Dil", dil.Value);
        UnityEngine.Random.InitState(tohum);
        return YenidenBaslat(komutlar);
    }

    // A new start that keeps the PlayerPrefs file.
    public static string YenidenBaslat(string komutlar = "bekle 4")
    {
        Program.Hazirla();
        return Komut(komutlar);
    }

    public static string Yaris(string komutlar, int tohum = 7)
    {
        return Baslat("bekle 4; PistSec.PistAc 0; bekle 4; " + komutlar, tohum: tohum);
    }

    // Commands separated by "; ", through the start program's reader; returns what it and the log print.
    public static string Komut(string komutlar)
    {
        var cikti = new StringWriter();
        TextWriter eski = Console.Out;
        Console.SetOut(cikti);
        try { Komutlar.Calistir(new StringReader(komutlar.Replace("; ", "\n")), cikti); }
        finally { Console.SetOut(eski); }
        return cikti.ToString();
    }
}
