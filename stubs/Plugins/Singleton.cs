// Stand-in for the Android native plugin's base classes (SA_Singleton<T>, AndroidNativeExampleBase): no plugin
// here. The singleton finds the one T in the scene or makes it on an object of its own that outlives scene loads.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
{
    static T _instance;
    static bool made;

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    var go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<T>();
                }
                made = true;
            }
            return _instance;
        }
    }

    public static T Instance => instance;

    public static bool IsDestroyed => made && _instance == null;
}

public class AndroidNativeExampleBase : MonoBehaviour { }
