/// <summary>
/// Free-mode menu button whose lock flag lives in the shared ModeInfo singleton; playing it records
/// the mode and loads the ingame scene.
/// </summary>
public class ModeSelect_FreeRide : ModeSelectBaseButton
{
	private ModeTypes modeType = ModeTypes.Free;

	override public bool isUnlock { 
		get{ 
			return ModeInfo.GetSington().FreeModeIsUnlock; 
		}
		set{ 
			ModeInfo.GetSington().FreeModeIsUnlock = value;
		}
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
		// Runs only after nowModeType has been set.
		LoadGameScene("ingame");
		
		base.PlayMode();
		
	}
	
	override public void SaveChangeMode()
	{
		ModeInfo.GetSington().nowModeType = modeType;
		
		base.SaveChangeMode();
	}
}
