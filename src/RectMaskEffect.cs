using UnityEngine;

// SKELETON
public class RectMaskEffect : MonoBehaviour
{
	public void StartMaskEffect() { }
}
