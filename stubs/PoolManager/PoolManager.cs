// Stand-in for the bought pool manager asset (PathologicalGames): a small working pool of instances.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict : IEnumerable<KeyValuePair<string, SpawnPool>>
    {
        internal readonly Dictionary<string, SpawnPool> havuzlar = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string key] { get { return havuzlar[key]; } }

        public SpawnPool Create(string poolName)
        {
            return havuzlar[poolName] = new GameObject(poolName).AddComponent<SpawnPool>();
        }

        // The pool's GameObject goes at the end of the frame; the pool leaves the list when it is destroyed.
        public void Destroy(string poolName)
        {
            if (havuzlar.TryGetValue(poolName, out SpawnPool p)) Object.Destroy(p.gameObject);
        }

        // A copy, so destroying pools while enumerating them changes nothing under the caller.
        public IEnumerator<KeyValuePair<string, SpawnPool>> GetEnumerator() { return havuzlar.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class PrefabPool
    {
        public Transform prefab;
        /// <summary>
        /// Never read in this stub, so nothing is made ahead, whereas the real PoolManager preloads
        /// this many instances when the prefab pool is created.
        /// </summary>
        public int preloadAmount;
        public bool limitInstances;
        public int limitAmount;
        internal List<Transform> disarida = new List<Transform>(), iceride = new List<Transform>();

        public PrefabPool(Transform prefab) { this.prefab = prefab; }
    }

    public class SpawnPool : MonoBehaviour
    {
        readonly Dictionary<Transform, PrefabPool> prefablar = new Dictionary<Transform, PrefabPool>();

        public void CreatePrefabPool(PrefabPool prefabPool) { prefablar[prefabPool.prefab] = prefabPool; }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot) { return Al(prefab, transform, pos, rot); }
        public Transform Spawn(Transform prefab, Transform parent) { return Al(prefab, parent, parent.position, parent.rotation); }

        // Reuses a despawned instance or makes one; null when the prefab's limit is out.
        Transform Al(Transform prefab, Transform parent, Vector3 pos, Quaternion rot)
        {
            if (!prefablar.TryGetValue(prefab, out PrefabPool p)) CreatePrefabPool(p = new PrefabPool(prefab));
            Transform t;
            if (p.iceride.Count > 0)
            {
                t = p.iceride[0];
                p.iceride.RemoveAt(0);
            }
            else if (p.limitInstances && p.disarida.Count >= p.limitAmount) return null;
            else
            {
                prefab.gameObject.SetActive(false);
                t = Instantiate(prefab, transform);
                prefab.gameObject.SetActive(true);
                t.name = prefab.name;
            }
            t.SetParent(parent);
            t.position = pos;
            t.rotation = rot;
            p.disarida.Add(t);
            t.gameObject.SetActive(true);
            return t;
        }

        /// <summary>
        /// An instance no prefab pool here has out is ignored silently, unlike the real
        /// PoolManager, which logs an error.
        /// </summary>
        public void Despawn(Transform instance)
        {
            foreach (var p in prefablar.Values)
                if (p.disarida.Remove(instance))
                {
                    instance.gameObject.SetActive(false);
                    instance.SetParent(transform);
                    p.iceride.Add(instance);
                }
        }

        public void DespawnAll()
        {
            foreach (var p in prefablar.Values)
                foreach (var t in p.disarida.ToArray()) Despawn(t);
        }

        void OnDestroy()
        {
            if (PoolManager.Pools.havuzlar.TryGetValue(name, out SpawnPool p) && p == this) PoolManager.Pools.havuzlar.Remove(name);
        }
    }
}
