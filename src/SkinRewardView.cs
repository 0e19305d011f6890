/*
 * Queues skin rewards and shows them one at a time in a popup. Each ShowNextReward call plays an
 * unlock sound, sets time scale to 0 and shows the next skin's image. A call on an empty queue
 * hides the popup and restores time scale 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinRewardView : SingletonMB<SkinRewardView>
{
	#region Members

	public GameObject m_Container;
	public Text m_Text;
	public Image m_Image;

	private Queue m_RewardQueue;

	private SoundManager m_SoundManager;

	#endregion

	#region Unity

	void Awake()
	{
		m_RewardQueue = new Queue();
		m_SoundManager = SingletonMB<SoundManager>.Instance;

		m_Container.SetActive( false );
	}

	#endregion

	#region Public

	public void AddReward( SkinData _Data )
	{
		m_RewardQueue.Enqueue( _Data );
	}

	public void AddReward( BackgroundSkinData _Data )
	{
		m_RewardQueue.Enqueue( _Data );
	}

	public void ShowNextReward()
	{
		// The call that finds the queue empty is what closes the popup and resumes time.
		if(m_RewardQueue.Count == 0)
		{
			m_Container.SetActive(false);
			Time.timeScale = 1;

			return;
		}

		m_SoundManager.PlayOneShot( "Unlocked", 1 );

		Time.timeScale = 0;

		m_Container.SetActive(true);
		// Every queued item is cast to SkinData here.
		SkinData skin = (SkinData)m_RewardQueue.Dequeue();

		m_Image.sprite = skin.m_SkinImage;
	}

	#endregion

	#region Private

	#endregion

	#region Operations

	#endregion

	#region Callbacks

	#endregion
}
