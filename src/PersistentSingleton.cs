using UnityEngine;

/// <summary>
/// this persistent singleton handles the instantiation and persistence of your singleton
/// just inherit from it, and get your singleton this way : MySingleton.Instance
/// </summary>
public class PersistentSingleton<T> : MonoBehaviour where T : Component
{
    // ghetto instance, only created if your singleton doesn't exist in your scene
    private static T _instance;
    // this is how you access your singleton 
    public static T Instance
    {
        get
        {
            // if no instance currently exists
            if (_instance == null)
            {
                // try finding one in your scene
                _instance = FindObjectOfType<T>();
                // if there's still no instance, makes one
                if (_instance == null)
                {
                    // Only reached when no T exists in any loaded scene; the new object survives
                    // scene loads.
                    GameObject singletonObject = new GameObject();
                    DontDestroyOnLoad(singletonObject);
                    _instance = singletonObject.AddComponent<T>();
                }
            }
            return _instance;
        }
    }
    // on awake, we check if there's already a copy of the object in the scene. If there's one, we destroy it.
    public virtual void Awake()
    {
        // Runs before the duplicate check, so every copy is marked persistent first.
        DontDestroyOnLoad(this.gameObject);
        if (_instance == null)
        {
            _instance = this as T;
        }
        else if (_instance != this)
        {
            // Removes the whole GameObject of a second copy, including any other components on it.
            Destroy(this.gameObject);
        }
    }
}
