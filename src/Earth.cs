/*
 * Shows one child object per unlocked background skin and plays a pop effect the first time the
 * newest one appears. RefreshSkins caches its references on its first call, then walks
 * SkinManager's background skins in order.
 */
using UnityEngine;

public class Earth : SingletonMB<Earth> 
{
	public GameObject m_PopEffect;

	private Transform m_Transform;

	private SaveManager m_SaveManager;

	private SkinManager m_SkinManager;

	private bool m_Initialized = false;

	public void RefreshSkins()
	{
		if(!m_Initialized)
		{
			m_Initialized = true;
			m_Transform = transform;
			m_SkinManager = SingletonMB<SkinManager>.Instance;
			m_SaveManager = SingletonMB<SaveManager>.Instance;
		}

		int skinCount = m_SaveManager.GetBackgroundSkinCount();



		// Display the old ones
		for(int i = 0; i < m_SkinManager.backgroundSkins.Count; ++i)
		{
			BackgroundSkinData backgroundSkinData = m_SkinManager.backgroundSkins[i];
			// Each skin needs a direct child named exactly m_ObjectName.
			GameObject backgroundObject = m_Transform.Find(backgroundSkinData.m_ObjectName).gameObject;

			// The first skinCount entries are active: with skinCount 3, indices 0 to 2 show and
			// the rest are hidden.
			if(i < skinCount)
			{
				backgroundObject.SetActive(true);
			}
			else
			{
				backgroundObject.SetActive(false);
			}

			// Only the last unlocked index, 2 in that example, can validate and pop; with
			// skinCount 0 no index matches.
			if(!m_SaveManager.IsBackgroundSkinValidated() && i == skinCount - 1)
			{
				m_SaveManager.ValidateBackgroundSkin();
				GameObject.Instantiate(m_PopEffect, backgroundObject.transform.position, m_PopEffect.transform.rotation);
			}
		}
	}
}
