/*
 * Panel kinds; every OpenPanel call in UiManager passes Menu.
 */
using UnityEngine;
using UnityEngine.UI;

public enum MenuType
{
	Menu,
	SubMenu,
	Child
}
