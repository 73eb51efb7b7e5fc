using UnityEngine;

// SKELETON
public delegate void SlideWasMoved(float value);
public class Slider : MonoBehaviour
{
	public event SlideWasMoved onSlideWasMoved;
	public void InitializareSlider(float value) { }
}
