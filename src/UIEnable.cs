/*
 * Shows or hides its GameObject from a bool property of MenuController, inverted when reverse is
 * set. Start applies the current value and then follows OnPropertyChanged for that key.
 */
using UnityEngine;

public class UIEnable : MonoBehaviour {

	public UIPropertyType property;
	public bool reverse;
	
	private bool active;

	void Start () {
		init();
		addListener();
	}
	
	void OnDestroy()
	{
		removeListener();
	}
	
	private void addListener()
	{
		MenuController.OnPropertyChanged += onPropertyChanged;
	}
	
	private void removeListener()
	{
		MenuController.OnPropertyChanged -= onPropertyChanged;
	}
	
	private void init()
	{
		object obj = MenuController.GetInstance().GetProperty(property);
		// The starting value is cast without the type check that change events get, so the
		// property must already hold a bool when Start runs.
		active = reverse ? !(bool)obj : (bool)obj;
		gameObject.SetActive(active);
	}
	
	private void onPropertyChanged(UIPropertyType type, object val)
	{
		if (type != property)
			return;
		if(!(val is bool))
		{
			Debug.LogError("value mismatch for type: " + type.ToString() + ", expecting bool");
			return;
		}
			
		active = reverse ? !(bool)val : (bool)val;
		// The listener stays subscribed while the object is inactive, because only OnDestroy
		// removes it. A later matching value can therefore show the object again.
		gameObject.SetActive(active);
	}	
	

}
