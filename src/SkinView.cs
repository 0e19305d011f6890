/*
 * Builds the skin selection grid for the monster category (the default) or the circle category
 * from the skin manager's lists. Locked skins are marked, and the currently equipped skin's toggle
 * starts on. Picking an unlocked skin equips it through the skin manager, while a locked one shows
 * its achievements' locked messages instead. The category toggles go through SelectCategory, which
 * rebuilds the grid with Load.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinView : SingletonMB<SkinView>
{
	#region Members

	public ScrollRect m_ScrollRect;
	public GameObject m_SkinPrefab;
	public Text m_DescriptionText;

	private SkinCategory m_SkinCategory;

	private SkinData m_SelectedSkin;
	private List<SkinData> m_Skins;
	private RectTransform m_Content;
	private ToggleGroup m_ToggleGroup;
	private Vector2 m_Value;
	private Button m_SkinButton;

	private SaveManager m_SaveManager;
	private SkinManager m_SkinManager;
	private LocalizationManager m_LocalizationManager;
	private SoundManager m_SoundManager;

	#endregion

	#region Unity

	void Awake()
	{
		m_SaveManager = SingletonMB<SaveManager>.Instance;
		m_SkinManager = SingletonMB<SkinManager>.Instance;
		m_SoundManager = SingletonMB<SoundManager>.Instance;
		m_LocalizationManager = SingletonMB<LocalizationManager>.Instance;

		m_Content = m_ScrollRect.content;
		m_ToggleGroup = m_Content.GetComponent<ToggleGroup>();

		m_SkinCategory = SkinCategory.MONSTER;
	}

	#endregion

	#region Public

	public void Load()
	{
		m_DescriptionText.enabled = false;

		// Destroy takes effect at the end of the frame, so childCount stays the same throughout
		// this loop.
		for(int i=0; i < m_Content.childCount;i++)
		{
			Destroy( m_Content.GetChild( i ).gameObject );
		}

		// A category matching neither case keeps the previous list and leaves currentId null.
		switch(m_SkinCategory)
		{
			case SkinCategory.CIRCLE:
				m_Skins = m_SkinManager.circleSkins;
				break;
			case SkinCategory.MONSTER:
				m_Skins = m_SkinManager.dieZoneSkins;
				break;
		}

		string currentId = null;

		switch(m_SkinCategory)
		{
			case SkinCategory.CIRCLE:
				currentId = m_SkinManager.currentCircleSkinSaveId;
				break;
			case SkinCategory.MONSTER:
				currentId = m_SkinManager.currentDieZoneSkinSaveId;
				break;
		}

		for(int i=0; i < m_Skins.Count; i++)
		{
			SkinData data = m_Skins[i];

			GameObject skinObj = Instantiate( m_SkinPrefab, m_Content );
			Image skinImg = skinObj.GetComponent<Image>();
			skinImg.sprite = data.m_SkinImage;

			// The skin prefab needs a child named "Locked" with an Image. It is shown when the
			// save manager reports the skin as not unlocked.
			Image lockImg = skinObj.transform.Find( "Locked" ).GetComponent<Image>();
			lockImg.enabled = !m_SaveManager.HasUnlockedSkin( data.m_SaveId );
			
			Toggle toggle = skinObj.GetComponent<Toggle>();
			toggle.group = m_ToggleGroup;

			// If currentId is null, Equals returns false and no toggle starts on. The listener is
			// added after isOn is set, so the preset selection does not call SelectSkin or play a
			// click.
			if(data.m_SaveId.Equals( currentId ))
			{
				toggle.isOn = true;
			}

			// Only a toggle turning on selects its skin: the old list's entries, still in the group
			// until their deferred Destroy, turn off without selecting theirs under the new category.
			toggle.onValueChanged.AddListener( (bool _IsOn) => 
			{
				// data is declared inside the loop body, so each listener captures its own skin.
				if(_IsOn)
				{
					SelectSkin( data );
				}
			});
		}
	}

	public void OnScrollValueChanged( Vector2 _Value )
	{
		m_Value = _Value;
	}

	public void SelectSkin( SkinData _Data )
	{
		// The last picked skin is kept even when locked, so that UnlockSkin can act on it.
		m_SelectedSkin = _Data;
		m_SoundManager.PlayOneShot( "UI_Click", 1 ); 

		if(m_SaveManager.HasUnlockedSkin( _Data.m_SaveId ))
		{
			m_DescriptionText.enabled = false;

			switch(m_SkinCategory)
			{
				case SkinCategory.CIRCLE:
					m_SkinManager.SelectCircleSkin( _Data );
					break;
				case SkinCategory.MONSTER:
					m_SkinManager.SelectDieZoneSkin( _Data );
					break;
			}
			
		}
		else
		{
			string message = string.Empty;
			
			if(_Data.m_Achievements != null)
			{
				for(int i=0;i < _Data.m_Achievements.Count; i++)
				{
					// Puts each achievement's message on its own line, with a newline after the
					// last one too.
					message += _Data.m_Achievements[i].GetLockedMessage() + "\n";
				}
			}
			
			m_DescriptionText.text = message;
			m_DescriptionText.enabled = true;
		}
	}

	public void UnlockSkin()
	{
		// Needs a skin picked first. Selecting it again after the unlock is saved equips it and
		// hides the description.
		m_SaveManager.UnlockSkin( m_SelectedSkin.m_SaveId );
		SelectSkin( m_SelectedSkin );
	}

	public void OnExitButton()
	{
		m_SoundManager.PlayOneShot( "UI_Click", 1 ); 
		SingletonMB<GameManager>.Instance.ChangePhase( GamePhase.MAIN_MENU );
	}

	public void OnMonsterChanged( bool _Changed )
	{
		// Only the toggle turning on switches the category, so the toggle turning off does not
		// trigger a second reload.
		if(_Changed)
		{
			SelectCategory( SkinCategory.MONSTER );
		}
	}

	public void OnCircleChanged( bool _Changed )
	{
		if(_Changed)
		{
			SelectCategory( SkinCategory.CIRCLE );
		}
	}

	#endregion

	#region Private

	private void SelectCategory( SkinCategory _Category )
	{
		m_SoundManager.PlayOneShot( "UI_Click", 1 ); 
		
		m_SkinCategory = _Category; 

		Load();
	}

	#endregion

	#region Operations

	#endregion

	#region Callbacks

	#endregion
}
