// Stand-in for the Unity engine: objects, components and coroutines, only as the game's scripts use them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string ad;
        internal bool yok;
        public virtual string name { get { return ad; } set { ad = value; } }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.yok, bn = b is null || b.yok;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && !o.yok; }

        public static void Destroy(Object o, float t = 0) { Motor.silinecek.Add((o, Time.time + t)); }
        public static void DestroyImmediate(Object o) { Motor.YokEt(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = Motor.Go(o);
            if (go.transform.parent is null) Motor.Tasi(go, Motor.Kalici);
        }
        public static T FindObjectOfType<T>() where T : Object
        {
            return Motor.Nesneler().SelectMany(g => g.bilesenler).OfType<T>().FirstOrDefault();
        }

        // A deep copy; references inside the copy point at the copy's own objects.
        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            var harita = new Dictionary<Object, Object>();
            bool kuruluyor = Motor.kuruluyor;
            Motor.kuruluyor = true;
            GameObject kopya = Motor.Kopyala(Motor.Go(original), parent, harita);
            foreach (var p in harita.ToList())
                if (p.Key is Component c && !(c is Transform)) Motor.Alanlar(c, (Component)p.Value, harita);
            Motor.kuruluyor = kuruluyor;
            if (Motor.Calisir(kopya)) Motor.Uyandir(kopya);
            return (T)harita[original];
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> bilesenler = new List<Component>();
        internal Scene sahne;
        internal bool aktif = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Motor.Tasi(this, SceneManager.aktif);
        }

        public Scene scene { get { return transform.parent is null ? sahne : transform.parent.gameObject.scene; } }
        public bool activeInHierarchy { get { return aktif && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

        // OnEnable and OnDisable run before SetActive returns.
        public void SetActive(bool value)
        {
            if (aktif == value) return;
            bool once = Motor.Calisir(this);
            aktif = value;
            if (once == Motor.Calisir(this)) return;
            if (value) Motor.Uyandir(this); else Motor.Uyut(this);
        }

        public Component AddComponent(System.Type tip)
        {
            var c = (Component)System.Activator.CreateInstance(tip);
            c.gameObject = this;
            bilesenler.Add(c);
            if (c is MonoBehaviour m)
            {
                Motor.davranislar.Add(m);
                Motor.Uyan(m);
            }
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public T GetComponent<T>() { return bilesenler.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return bilesenler.OfType<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>()
        {
            return Motor.Alt(this, false).SelectMany(g => g.bilesenler.OfType<T>()).ToArray();
        }
        public void SendMessage(string ad, object deger)
        {
            foreach (var m in GetComponents<MonoBehaviour>()) Motor.Mesaj(m, ad, deger);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public bool CompareTag(string tag) { return gameObject.tag == tag; }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        internal List<Transform> cocuklar = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }
        public Transform GetChild(int index) { return cocuklar[index]; }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Scene s = gameObject.scene;
            if (parent is null) Motor.Tasi(gameObject, null); else parent.cocuklar.Remove(this);
            parent = p;
            if (p is null) Motor.Tasi(gameObject, s); else p.cocuklar.Add(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool etkin = true;
        public bool enabled
        {
            get { return etkin; }
            set
            {
                if (etkin == value) return;
                etkin = value;
                if (this is MonoBehaviour m)
                {
                    if (!value && m.acik) { m.acik = false; Motor.Mesaj(m, "OnDisable"); }
                    else Motor.Uyan(m);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool uyandi, acik, basladi;

        public Coroutine StartCoroutine(IEnumerator rutin)
        {
            var c = new Coroutine { sahip = this, it = rutin };
            Motor.rutinler.Add(c);
            c.Ilerle();
            return c;
        }
        public void StopCoroutine(Coroutine c) { c.bitti = true; }
        public void StopAllCoroutines() { Motor.rutinler.ForEach(c => c.bitti |= c.sahip == this); }
        public static void print(object mesaj) { Debug.Log(mesaj); }
    }

    public class Coroutine
    {
        internal MonoBehaviour sahip;
        internal IEnumerator it;
        internal bool bitti;
        object bekleme;
        float bitis;
        int kare;

        internal void Ilerle()
        {
            try
            {
                if (!it.MoveNext()) { bitti = true; return; }
            }
            catch (System.Exception e) { Debug.LogError(e); bitti = true; return; }
            bekleme = it.Current;
            kare = Time.frameCount;
            if (bekleme is WaitForSeconds w) bitis = Time.time + w.sure;
            if (bekleme is WaitForSecondsRealtime r) bitis = Time.unscaledTime + r.sure;
        }

        internal bool Hazir(bool kareSonu)
        {
            if (bekleme is WaitForEndOfFrame || kareSonu) return kareSonu && bekleme is WaitForEndOfFrame;
            if (bekleme is WaitForSeconds) return Time.time >= bitis;
            if (bekleme is WaitForSecondsRealtime) return Time.unscaledTime >= bitis;
            if (bekleme is AsyncOperation a) return a.isDone;
            return Time.frameCount > kare;
        }
    }

    public class WaitForSeconds { internal float sure; public WaitForSeconds(float seconds) { sure = seconds; } }
    public class WaitForSecondsRealtime { internal float sure; public WaitForSecondsRealtime(float time) { sure = time; } }
    public class WaitForEndOfFrame { }
    public class AsyncOperation { public bool isDone; }
}
