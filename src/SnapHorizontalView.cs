/*
 * Keeps a list of its own child RectTransforms, built when Load is called. At the end of a drag it
 * logs each listed element's world position as an error. It also declares an onEndDrag event that
 * carries a RectTransform.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class SnapHorizontalView : MonoBehaviour, IEndDragHandler 
{
	#region Members
	
	public delegate void OnReleaseView( RectTransform _NearestElement );
	public event OnReleaseView onEndDrag;

	private RectTransform m_Transform;

	private bool m_Initialized;

	private List<RectTransform> m_Elements;

	#endregion

	#region Unity
	#endregion

	#region Public

	public void Load()
	{
		// Load must run before any drag ends. The list is a snapshot of the children present at
		// the time of the call.
		m_Transform = GetComponent<RectTransform>();
		m_Elements = new List<RectTransform>();

		for(int i=0; i < m_Transform.childCount; i++)
		{
			m_Elements.Add( m_Transform.GetChild(i).GetComponent<RectTransform>() );
		}
	}

	#endregion

	#region Private
	#endregion

	#region Operations
	#endregion

	#region Callbacks

	public void OnEndDrag( PointerEventData eventData )
	{
		for(int i=0;i < m_Elements.Count; i++)
		{
			Debug.LogError( m_Elements[i].position );
		}
	}

	#endregion
}
