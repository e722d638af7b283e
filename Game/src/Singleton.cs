/*
 * Gives each MonoBehaviour subclass T one instance, found or created on first access. Instance
 * adopts the only scene object of type T when exactly one exists and renames it Singleton_ plus
 * the type name. In every other case it builds a new GameObject with T attached that survives
 * scene loads. Destory destroys that object and clears the field, so the next access builds it
 * again.
 */
using UnityEngine;

/// <summary>
/// 这里是MonoBehavior的单例和MonoBehaviour基类
///
/// 判断的优先级别是：1. 场景中的真实对象  2.保存的对象   3.新建对象
/// </summary>
public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    protected static T s_Instance;
    /// <summary>
    /// 可获得单例
    /// </summary>
    public static T Instance
    {
        get
        {
            if (!s_Instance)
            {
                //1.场景对象的复用
                T[] ts = FindObjectsOfType(typeof(T)) as T[];
                string name = "Singleton_" + typeof(T).Name;
                if (ts.Length == 1)
                {
                    s_Instance = ts[0];
                    s_Instance.gameObject.name = name;
                    return s_Instance;
                }
                else if (ts.Length > 1)
                {
                    // When the scene holds more than one copy, all of them are destroyed rather
                    // than one being kept, and a fresh object is built below.
                    foreach (T t in ts)
                    {
                        Destroy(t.gameObject);
                    }
                }

                //2.保存的对象，3.新建的对象
                GameObject obj = new GameObject(name, typeof(T));
                //重新加载获取的单例对象
                DontDestroyOnLoad(obj);
                s_Instance = obj.GetComponent<T>();
            }

            return s_Instance;
        }
    }

    public static T GetInstance()
    {
        return Instance;
    }

    /// <summary>
    /// 销毁，可根据需要重载
    /// </summary>
    public virtual void Destory()
    {
        //销毁单例物体
        Destroy(s_Instance.gameObject);
        //将自身置空
        s_Instance = null;
    }
}
