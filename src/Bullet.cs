using UnityEngine;

// SKELETON
public class Bullet : MonoBehaviour
{
}
