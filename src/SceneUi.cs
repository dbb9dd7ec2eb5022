/*
 * Tracks up to three open UI panels, one per level, ordered menu above submenu above child, for a
 * scene manager reached through the singleton base. OpenPanel closes the tracked panel at the
 * chosen level and at every level below it, then shows and records the new one.
 * CurrentPanelsStatus hides or shows all tracked panels together and records that state, and
 * OpenPanel shows them again if they were hidden.
 */
using UnityEngine;

public abstract class SceneUi<TManager> : MonoBehaviorHelper<TManager> where TManager : MonoBehaviour
{
    #region Menu
    public GameObject SelectedMenu { get; private set; }
    public GameObject SelectedSubMenu { get; private set; }
    public GameObject SelectedChild { get; private set; }

    public void OpenPanel(GameObject panel, MenuType menuType)
    {
        // Panels hidden by CurrentPanelsStatus(false) are shown again first, so the visibility
        // flag is true again once the new panel is active.
        if (panelsVisible == false)
        {
            CurrentPanelsStatus(true);
        }

        // Example: opening a SubMenu while a menu, submenu and child are tracked closes the child
        // and the old submenu but keeps the menu open.
        if (menuType == MenuType.Menu)
        {
            ClosePanel_IfActive(MenuType.Child);
            ClosePanel_IfActive(MenuType.SubMenu);
            ClosePanel_IfActive(MenuType.Menu);
            panel.SetActive(true);
            SelectedMenu = panel;
        }
        else if (menuType == MenuType.SubMenu)
        {
            ClosePanel_IfActive(MenuType.Child);
            ClosePanel_IfActive(MenuType.SubMenu);
            panel.SetActive(true);
            SelectedSubMenu = panel;
        }
        else
        {
            ClosePanel_IfActive(MenuType.Child);
            panel.SetActive(true);
            SelectedChild = panel;
        }
    }

    /// <summary>
    /// Deactivates and forgets the tracked panel of one level and reports whether one was open.
    /// </summary>
    private bool ClosePanel_IfActive(MenuType menuType)
    {
        switch (menuType)
        {
            case MenuType.Menu:
                if (SelectedMenu != null)
                {
                    SelectedMenu.SetActive(false);
                    SelectedMenu = null;
                    return true;
                }
                return false;
            case MenuType.SubMenu:
                if (SelectedSubMenu != null)
                {
                    SelectedSubMenu.SetActive(false);
                    SelectedSubMenu = null;
                    return true;
                }
                return false;
            case MenuType.Child:
                if (SelectedChild != null)
                {
                    SelectedChild.SetActive(false);
                    SelectedChild = null;
                    return true;
                }
                return false;
            default:
                return false;
        }
    }

    private bool panelsVisible = true;

    /// <summary>
    /// Toggles every tracked panel without clearing the references, so a later call with true
    /// restores the same set.
    /// </summary>
    public void CurrentPanelsStatus(bool visible)
    {
        panelsVisible = visible;

        if (SelectedMenu != null)
        {
            SelectedMenu.SetActive(visible);
        }
        if (SelectedSubMenu != null)
        {
            SelectedSubMenu.SetActive(visible);
        }
        if (SelectedChild != null)
        {
            SelectedChild.SetActive(visible);
        }                
    }

    #endregion
}
