/*
 * On Awake, shows the current app config's version, prefixed with "v", in a label.
 */
using UnityEngine;

public class VersionNum : MonoBehaviour
{
	public UILabel uiLabel_VersionNum = null;

	// Use this for initialization
	void Awake ()
	{
		uiLabel_VersionNum.text = "v" + AppConfigController.GetCurrentAppConfig ().version;
	}
	
}
