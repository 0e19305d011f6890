/*
 * Coin pickup: touching an object tagged "Player" spawns a gather effect, plays the "Currency"
 * sound and starts GoToUI. GoToUI flies the coin to a point near the top-right of the camera view,
 * adds one currency to the save, refreshes CurrencyView and destroys the coin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Currency : MonoBehaviour 
{
	public GameObject m_GatherEffect;

	private Vector3 m_BasePos;

	private Vector3 m_DestPos;

	private Transform m_Transform;

	private MainCamera m_MainCamera;

	void Awake()
	{
		m_MainCamera = SingletonMB<MainCamera>.Instance;
		m_Transform = transform;
	}

	void OnTriggerEnter2D(Collider2D _Collider)
	{
		if(_Collider.gameObject.tag.Equals("Player"))
		{
			// Start coroutine
			m_BasePos = m_Transform.position;
			// The target is one unit in from the camera's right edge and half a unit below its
			// top.
			m_DestPos = new Vector3(m_MainCamera.maxX - 1f, m_MainCamera.maxY - 0.5f, 0f);
			GameObject.Instantiate(m_GatherEffect, m_BasePos, m_GatherEffect.transform.rotation);

			SingletonMB<SoundManager>.Instance.PlayOneShot("Currency");

			StartCoroutine(GoToUI());
		}
	}

	IEnumerator GoToUI()
	{
		float time = 0f;

		while(time < 1f)
		{
			// Dividing by 0.3 makes the flight last about 0.3 seconds: at 60 fps each frame adds
			// about 0.056, so it takes roughly 18 frames.
			time += Time.deltaTime / 0.3f;

			// Vector3.Slerp clamps t to 1, so the last step, where time can pass 1, lands exactly
			// on m_DestPos.
			m_Transform.position = Vector3.Slerp(m_BasePos, m_DestPos, time);

			yield return null;
		}

		// Add currency
		var saveManager = SingletonMB<SaveManager>.Instance;
		// The currency is added only after the flight has finished.
		saveManager.AddCurrency(1);
		SingletonMB<CurrencyView>.Instance.SetCurrency(saveManager.GetCurrency(), true);

		// Destroy
		Destroy(gameObject);
	}
}
