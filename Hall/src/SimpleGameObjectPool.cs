/*
 * Named pools of prefab clones, shared through a static dictionary. The first lookup creates a
 * root object that persists across scene loads. Each new name gets a child transform under that
 * root, loads its prefab synchronously and pre-builds a number of inactive clones.
 * GetObjectFromPool hands out a queued clone with its transform reset, or makes a new one when the
 * queue is empty. RecycleGameObject puts an object back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SimpleGameObjectPool {
    private static Dictionary<string, SimpleGameObjectPool> _poolsDict = new Dictionary<string, SimpleGameObjectPool>();
    private static Transform _rootTrf = null;
    private const int _defaultSize = 5;
    private Transform _poolTrf = null;
    private Queue<GameObject> _objectPool = new Queue<GameObject>();
    public GameObject m_prefab = null;

    public static SimpleGameObjectPool GetSimpleGameObjectPool(string name, int size, string prefabName) {
        if (null == _rootTrf) {
            _rootTrf = new GameObject(typeof(SimpleGameObjectPool).Name + "_Root").transform;
            GameObject.DontDestroyOnLoad(_rootTrf.gameObject);
        }

        // The size and prefab name only matter on the first request for a name; later calls return
        // the existing pool unchanged.
        if (!_poolsDict.TryGetValue(name, out var pool)) {
            _poolsDict[name] = CreateSimpleGameObjectPool(name, size, prefabName);
        }

        return _poolsDict[name];
    }

    private static SimpleGameObjectPool CreateSimpleGameObjectPool(string name, int poolSize, string prefabName) {
        var pool = new SimpleGameObjectPool();
        pool._poolTrf = new GameObject(name).transform;
        pool._poolTrf.parent = _rootTrf;
        pool.m_prefab = ResourceManager.instance.LoadAsset<GameObject>(prefabName, AssetType.Prefab, prefabName, false);

        // If the prefab fails to load, or the size is 0 or less, the pool starts with an empty
        // queue.
        if (null != pool.m_prefab && poolSize > 0) {
            for (int i = 0; i < poolSize; ++i) {
                GameObject obj = GameObject.Instantiate(pool.m_prefab, Vector3.zero, Quaternion.identity, pool._poolTrf);

                obj.SetActive(false);

                pool._objectPool.Enqueue(obj);
            }
        }

        return pool;
    }

    public GameObject GetObjectFromPool() {
        if (_objectPool.Count > 0) {
            GameObject obj = _objectPool.Dequeue();

            // Clears position, rotation and scale left over from the object's last use.
            obj.transform.position = Vector3.zero;
            obj.transform.rotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);
            return obj;
        }

        // A fresh clone is parented under the pool transform but is only queued once it is
        // recycled.
        GameObject go = GameObject.Instantiate(m_prefab, Vector3.zero, Quaternion.identity, _poolTrf);
        go.SetActive(true);
        go.transform.localScale = Vector3.one;
        return go;
    }

    public void RecycleGameObject(Transform objTrf) {
        // Reparenting brings a recycled object back under the pool transform from wherever it was
        // used.
        objTrf.transform.SetParent(_poolTrf);
        objTrf.transform.gameObject.SetActive(false);
        _objectPool.Enqueue(objTrf.transform.gameObject);
    }

    public void Clear() {
    }

    public static void OnDestroy() {
    }
}
