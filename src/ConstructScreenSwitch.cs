/*
 * Tab bar for the construct screen, where button i is paired with outputs[i]. A click highlights
 * that button and sends a switch event with its output's data string. On activation, the button
 * whose output matches defaultSlotName is highlighted.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConstructScreenSwitch : InterfaceSwitch
{
	public OnGUILabel titleLabel;
    public List<OnGUITextButton> tabButtons;

    protected override void Activate()
    {
        base.Activate();

		for(int i = 0; i < outputs.Count; i++)
		{
			if(outputs[i].GetDataString() == defaultSlotName)
			{
				HighlightButton(i);
			}
		}
    }

    protected override void Deactivate()
    {
        base.Deactivate();
    }

    void OnGUI()
    {
		titleLabel.Draw();
        for (int i = 0; i < tabButtons.Count; i++)
        {
            tabButtons[i].Draw();
            if (tabButtons[i].wasClicked)
            {
                OnClick(i);
            }
        }
    }

    void OnClick(int button)
    {
        HighlightButton(button);

		SendSwitchEvent(outputs[button].GetDataString(), new NamedValue[0]);
    }
    
    /// <summary>
    /// The chosen button goes to full alpha and every other button dims to 0.4.
    /// </summary>
    void HighlightButton(int button)
    {
        tabButtons[button].alpha = 1.0f;
        for (int i = 0; i < tabButtons.Count; i++)
        {
            
            if (i != button)
            {
                tabButtons[i].alpha = 0.4f;
            }

        }
    }
}
