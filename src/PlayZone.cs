/*
 * Any pointer press on this object starts a normal game through MenuView.OnPlayButton.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayZone : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        SingletonMB<MenuView>.Instance.OnPlayButton();
    }
}
