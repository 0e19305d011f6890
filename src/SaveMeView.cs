/*
 * Forwards the save-me and game-over choices to GameManager and logs each one.
 */
using UnityEngine;

public class SaveMeView : SingletonMB<SaveMeView>
{
    private GameManager m_GameManager;

    private new void Awake()
    {
        m_GameManager = SingletonMB<GameManager>.Instance;
    }

    public void OnSaveMeButton()
    {
        Debug.Log("Save Me Button Clicked !");
        m_GameManager.OnSaveMeButton();
    }

    public void OnGameOverButton()
    {
        Debug.Log("Game Over Button Clicked !");
        m_GameManager.OnGameOverButton();
    }
}
