/*
 * Holds a tab bar element and its icon-text buttons, with no behaviour of its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class TabButtons : MonoBehaviour
{
	public List<OnGUIIconTextButton> buttons;
	public OnGUIElement tabBar;
}
