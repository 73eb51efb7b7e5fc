using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	// must be static!
	protected static T instance;
	
	public static T Instance {
		get {
			if( instance == null ) {
				
				// Searches the scene only when no instance is cached yet; the result is then
				// reused.
				instance = (T)FindObjectOfType( typeof(T) );
				
				if( instance == null ) {
					Debug.LogError( "An instance of " + typeof(T) + " is needed in the scene, but there is none." );
				}
			}
			return instance;
		}
	}
	
	virtual public void Awake ()
	{
		// if the instance already exists and it's not this:
		if( Instance != null && Instance != this ) {
			
			// A later duplicate destroys its whole GameObject, not only this component.
			DebugMessages.Write("Another instance of "+this+" exists -> destroy "+this);
			
			// then destroy this. This enforces our singleton pattern so there can only be one instance.
			Destroy( this.gameObject );
		}
	}
}
