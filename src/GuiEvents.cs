using UnityEngine;

/// <summary>
/// Events the interface sends to GameController.guiEvent.
/// </summary>
public class GuiEvents {
	public enum GuiEventType {
		MissionReport,
		Unpause
	}
}
