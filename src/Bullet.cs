using UnityEngine;

/// <summary>
/// A gun shot. The template under the turret arm keeps it disabled; each shot's clone enables it,
/// then it flies along its forward axis until it hits a DynamicObject or its time runs out.
/// </summary>
public class Bullet : MonoBehaviour
{
	public float speed = 100f;
	public int damage = 10;
	public float lifeTime = 2f;

	void OnEnable()
	{
		Destroy(gameObject, lifeTime);
	}

	void Update()
	{
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}

	void OnTriggerEnter(Collider other)
	{
		DynamicObject target = other.GetComponent<DynamicObject>();
		if (target != null)
		{
			// The power boost raises damageRate to 1.2, so a 10 point shot hits for 12.
			target.ObjectHit(Mathf.RoundToInt(damage * ItemManager.damageRate));
			Destroy(gameObject);
		}
	}
}
