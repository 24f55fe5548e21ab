// Replacement for PathologicalGames' SpawnPool (plug-in not in the repo): a small working pool of prefab copies.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        readonly Dictionary<Transform, GameObject> prefabOf = new Dictionary<Transform, GameObject>();
        readonly List<Transform> despawned = new List<Transform>();

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name;
            PoolManager.Pools[poolName] = this;
        }

        void OnDestroy()
        {
            if (PoolManager.Pools.TryGetValue(poolName, out SpawnPool pool) && pool == this) PoolManager.Pools.Remove(poolName);
        }

        // Reuses a despawned copy of the prefab, else instantiates one.
        public Transform Spawn(GameObject prefab)
        {
            despawned.RemoveAll(t => t == null);
            Transform inst = despawned.Find(t => prefabOf[t] == prefab);
            if (inst != null) despawned.Remove(inst);
            else prefabOf[inst = Instantiate(prefab).transform] = prefab;
            inst.SetParent(transform);
            inst.gameObject.SetActive(true);
            return inst;
        }

        public void Despawn(Transform instance)
        {
            // An instance this pool never spawned is still hidden and reparented here, whereas
            // PoolManager's SpawnPool logs an error and leaves it.
            instance.gameObject.SetActive(false);
            instance.SetParent(transform);
            if (prefabOf.ContainsKey(instance) && !despawned.Contains(instance)) despawned.Add(instance);
        }
    }
}
