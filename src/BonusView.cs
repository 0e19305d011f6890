/*
 * Holds the icon image and duration label that BonusContainerView fills in.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusView : MonoBehaviour
{
    public Image m_Sprite;
    public Text m_Text;
}
