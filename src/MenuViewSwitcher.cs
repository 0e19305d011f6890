/*
 * Activates one of three menu layouts at start. The exact cohort strings "ScreenLayout_1" and
 * "ScreenLayout_2" choose the first or second special view. Anything else, including a null or
 * empty cohort, chooses the control view.
 */
using UnityEngine;

public class MenuViewSwitcher : MonoBehaviour
{
    public GameObject m_ControlMenuView;
    public GameObject m_SpecialMenuView_1;
    public GameObject m_SpecialMenuView_2;

    private void Start()
    {
        if (VoodooSauce.GetPlayerCohort() == "ScreenLayout_1")
        {
            m_SpecialMenuView_1.SetActive(true);
        }
        else if (VoodooSauce.GetPlayerCohort() == "ScreenLayout_2")
        {
            m_SpecialMenuView_2.SetActive(true);
        }
        else
        {
            m_ControlMenuView.SetActive(true);
        }
    }
}
