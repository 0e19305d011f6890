using UnityEngine;

public class Earth : SingletonMB<Earth> 
{
	public GameObject m_PopEffect;

	private Transform m_Transform;

	private SaveManager m_SaveManager;

	private SkinManager m_SkinManager;

	private bool m_Initialized = false;

	/// <summary>
	/// Shows one background object per earned skin, in list order, and plays a pop on the newest
	/// skin once.
	/// </summary>
	public void RefreshSkins()
	{
		if(!this.m_Initialized)
		{
			// Lazy setup: references are fetched on first refresh instead of in Awake.
			this.m_Initialized = true;
			this.m_Transform = this.transform;
			this.m_SkinManager = SingletonMB<SkinManager>.Instance;
			this.m_SaveManager = SingletonMB<SaveManager>.Instance;
		}

		int skinCount = this.m_SaveManager.GetBackgroundSkinCount();



		// Display the old ones
		for(int i = 0; i < this.m_SkinManager.backgroundSkins.Count; ++i)
		{
			BackgroundSkinData backgroundSkinData = this.m_SkinManager.backgroundSkins[i];
			// Every skin's m_ObjectName must match a direct child name, or Find returns null and
			// this throws.
			GameObject backgroundObject = this.m_Transform.Find(backgroundSkinData.m_ObjectName).gameObject;

			// The first skinCount entries are shown, e.g. skinCount 3 shows indices 0 to 2.
			if(i < skinCount)
			{
				backgroundObject.SetActive(true);
			}
			else
			{
				backgroundObject.SetActive(false);
			}

			// The newest skin pops once; validating it in the save stops the pop from repeating on
			// later refreshes.
			if(!this.m_SaveManager.IsBackgroundSkinValidated() && i == skinCount - 1)
			{
				this.m_SaveManager.ValidateBackgroundSkin();
				GameObject.Instantiate(this.m_PopEffect, backgroundObject.transform.position, this.m_PopEffect.transform.rotation);
			}
		}
	}
}
