/*
 * Gives one shared instance of T: the cached one, else the first found in the loaded scene, else a
 * new component on a fresh GameObject. A subclass's Awake also caches itself when none is cached
 * yet.
 */
using UnityEngine;

public class SingletonForScripts<T> : MonoBehaviour where T : Component {
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
 
                if (_instance == null)
                {
                    GameObject obj = new GameObject();
                    // The created object stays out of the hierarchy and is not saved with the
                    // scene.
                    obj.hideFlags = HideFlags.HideAndDontSave;
                    _instance = obj.AddComponent(typeof(T)) as T;
                }
            }
 
            return _instance;
        }
    }
 
    public virtual void Awake() 
	{
        if (_instance == null)
        {
            _instance = this as T;
        }
    }

}
