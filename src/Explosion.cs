using UnityEngine;

// SKELETON
public class Explosion : MonoBehaviour
{
	public void expl() { }
}
