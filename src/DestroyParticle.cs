using UnityEngine;

public class DestroyParticle : MonoBehaviour {

	public float timeToDestroy = 5.0f;
	
	
	// Use this for initialization
	void Start () {

		// The string must match the method name exactly, including its spelling.
		Invoke ("DestoryObject",timeToDestroy);
	
	}
	
	void DestoryObject()
	{
		Destroy(gameObject);

		// Destroy takes effect at frame end, so this still runs; the counter never drops below
		// zero.
		if(Drill.currentParticleDust > 0)
		{
			Drill.currentParticleDust -= 1;
		}
	}
	// Update is called once per frame
	void Update () {
	}
}
