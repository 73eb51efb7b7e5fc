using UnityEngine;

// SKELETON
public class ScaleTransformButton : MonoBehaviour
{
	public void SetDefaultScale() { }
}
