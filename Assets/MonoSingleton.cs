using UnityEngine;

/// <summary>
/// Instance first looks for an existing T in the scene, then creates a GameObject named after the
/// type with T attached. Initialize runs on whichever path first fills m_Instance.
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>{

	private static T m_Instance = null;
	
	protected MonoSingleton()
	{
	}
	
	public static T Instance
	{
		get
		{
			if (m_Instance == null){
				// Search for existing instance.
				m_Instance = (T) FindObjectOfType(typeof(T));
				
				// Create new instance if one doesn't already exist.
				if (m_Instance == null){
					// We still don't have any running instances of the - so we create a new one
					T created = new GameObject(typeof(T).ToString(), typeof(T)).GetComponent<T>();
					// Awake has already claimed and initialized the new component if it ran.
					bool initializedInAwake = m_Instance != null;
					m_Instance = created;
					
					if (m_Instance == null){
						Debug.LogError("Problem during the creation of " + typeof(T).ToString());
					}
					if (!initializedInAwake){
						m_Instance.Initialize();
					}
				}
			}

			return m_Instance;
		}	
	}
	
	void Awake()
	{
		// Only the first component to wake claims the slot; any later copy stays alive but is not
		// the instance.
		if(m_Instance == null){
			m_Instance = this as T;
			m_Instance.Initialize();
		}
	}

	public virtual void Initialize()
	{
	}

    public virtual void OnApplicationQuit() 
	{
        // Cleared on quit so a later access searches or creates the instance again.
        m_Instance = null;
    }


}
