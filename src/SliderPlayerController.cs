using UnityEngine;

// SKELETON
public class SliderPlayerController : MonoBehaviour
{
}
