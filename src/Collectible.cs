/*
 * Trigger pickup: a 2D trigger from an object tagged "Player" calls OnPlayerTouched, which by
 * default spawns m_GatherEffect here and destroys this object.
 */
using UnityEngine;

public class Collectible : MonoBehaviour 
{
	public GameObject m_GatherEffect;

	void OnTriggerEnter2D(Collider2D _Collider)
	{
		if(_Collider.gameObject.tag.Equals("Player"))
		{
			OnPlayerTouched();
		}
	}

	protected virtual void OnPlayerTouched()
	{
		// The effect is spawned with the prefab's own rotation.
		GameObject.Instantiate(m_GatherEffect, this.transform.position, m_GatherEffect.transform.rotation);
		Destroy(this.gameObject);
	}
}
