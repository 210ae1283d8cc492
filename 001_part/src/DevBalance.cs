/*
 * Switches between the level-select menu and two balance menus. A tap activates the menu picked by
 * MP, after MenuOpen has hidden all three.
 */
using UnityEngine;

public class DevBalance : MonoBehaviour {

    public static DevBalance DB;
    public MenuPage MP;

    public GameObject goBalanceMenu1;
    public GameObject goBalanceMenu2;
    public GameObject goLevelSelectMenu;

    void Awake()
    {
        DB = this;
    }

    void ButtonUpEvent()
    {
        switch(MP)
        {
            case MenuPage.LevelSelect:
                MenuOpen(goLevelSelectMenu);
            break;

            case MenuPage.BalanceMenu1:
                MenuOpen(goBalanceMenu1);
            break;

            case MenuPage.BalanceMenu2:
                MenuOpen(goBalanceMenu2);
            break;
        }
    }

    /// <summary>
    /// Hides all three first so that only go remains active, even when go is already the open menu.
    /// </summary>
    void MenuOpen(GameObject go)
    {
        goLevelSelectMenu.SetActive(false);
        goBalanceMenu1.SetActive(false);
        goBalanceMenu2.SetActive(false);

        go.SetActive(true);
    }
}
