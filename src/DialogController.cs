/*
 * Relays dialog click messages to static OnDialogClicked listeners and persists across scene
 * loads.
 */
using UnityEngine;

public class DialogController : MonoBehaviour {
	
	public static System.Action<string> OnDialogClicked;
	void Awake()
	{
		DontDestroyOnLoad(this);
	}

	void OnDialogClick(string message)
	{
		if(OnDialogClicked != null)
		{
			OnDialogClicked(message);
		}
	}
}
