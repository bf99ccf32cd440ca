/*
 * Sets a UISlider's fill to one float property divided by another, so a value of 30 over a divisor
 * of 120 gives 0.25. Start reads both values once. After that, each change event for either key
 * replaces that operand and recomputes the fill.
 */
using UnityEngine;

[RequireComponent(typeof(UISlider))]
public class UIPropertySilder : MonoBehaviour {
	
	public UIPropertyType valueProperty;
	public UIPropertyType divisorProperty;
	/// <summary>
	/// Cached operands, so a change to one key reuses the last known value of the other.
	/// </summary>
	private float _val, _divisorVal;

	private UISlider _slider;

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
		object tempVal = MenuController.GetInstance().GetProperty(valueProperty);
		object tempDiv = MenuController.GetInstance().GetProperty(divisorProperty);
		_slider = GetComponent<UISlider>();
		
		// On a type mismatch it returns before the fill is set; later change events still set it.
		if (!(tempVal is float) || !(tempDiv is float))
		{
			Debug.LogError("Properties are not floats");
			return;
		}
		_val = (float)tempVal;
		_divisorVal = (float)tempDiv;
		
		_slider.sliderValue = _val/_divisorVal;
	}
	
	private void onPropertyChanged(UIPropertyType type, object val)
	{
		if (type != valueProperty && type != divisorProperty)
			return;
		// A non-float is logged and ignored.
		if(!(val is float))
		{
			Debug.LogError("value mismatch for type: " + type.ToString() + ", expecting float");
			return;
		}
		
		// If both fields name the same key, both operands take the new value and the fill becomes
		// 1 for any non-zero value.
		if( type == valueProperty)
			_val = (float)val;
		if (type == divisorProperty)
			_divisorVal = (float)val;
		
		_slider.sliderValue = _val/_divisorVal;
	}
}
