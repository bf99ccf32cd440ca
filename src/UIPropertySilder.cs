using UnityEngine;

/// <summary>
/// Sets slider fill to value divided by divisor; both properties must hold floats.
/// </summary>
[RequireComponent(typeof(UISlider))]
public class UIPropertySilder : MonoBehaviour {
	
	public UIPropertyType valueProperty;
	public UIPropertyType divisorProperty;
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
		
		// On a type mismatch it returns before _slider is set, so the next change event throws on
		// a null slider.
		if (!(tempVal is float) || !(tempDiv is float))
		{
			Debug.LogError("Properties are not floats");
			return;
		}
		_val = (float)tempVal;
		_divisorVal = (float)tempDiv;
		
		_slider = GetComponent<UISlider>();
		// A divisor of 0 gives infinity or NaN, for example at the start with 0 stamina over 0
		// total.
		_slider.sliderValue = _val/_divisorVal;
	}
	
	private void onPropertyChanged(UIPropertyType type, object val)
	{
		if (type != valueProperty && type != divisorProperty)
			return;
		// This only logs: the cast below still throws for a non-float.
		if(!(val is float))
		{
			Debug.LogError("value mismatch for type: " + type.ToString() + ", expecting float");
		}
		
		if( type == valueProperty)
			_val = (float)val;
		if (type == divisorProperty)
			_divisorVal = (float)val;
		
		_slider.sliderValue = _val/_divisorVal;
	}
}
