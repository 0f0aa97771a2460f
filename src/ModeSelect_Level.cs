/*
 * Level-mode menu button that is always unlocked; playing it records its mode in ModeInfo, then
 * closes the mode selection panel and opens the level selection panel.
 */
using UnityEngine;
using milaTor.Widget;
public class ModeSelect_Level : ModeSelectBaseButton
{
	ModeTypes modeType;

	override public bool isUnlock { get{ return true; }
	}
	
	override public bool IsCurrentMode { 
		get{ 
			return (ModeInfo.GetSington().nowModeType == modeType); 
		}
	}

	override public void PlayMode()
	{
		//记录一下
		SaveChangeMode();
		
		WidgetManager.Instance.Pop(WidgetName.ModesSelectPanel, true);
		WidgetManager.Instance.Push(WidgetName.LevelSelectPanel, true, false, false, false, true);
		
		
		base.PlayMode();
	}
	
	override public void SaveChangeMode()
	{
		// The shared mode is set before the base class save runs.
		ModeInfo.GetSington().nowModeType = modeType;
		
		base.SaveChangeMode();
	}
}
