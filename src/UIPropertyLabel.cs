/*
 * Fills a UILabel from one or more MenuController properties. init reads each listed property into
 * _derivedParameters, and each change event for a listed key replaces that slot and rebuilds the
 * text. setText applies the matching entry of formats to int and float values. It then passes
 * every slot to string.Format over text, or shows only the first slot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(UILabel))]
public class UIPropertyLabel : MonoBehaviour {
	
	/// <summary>
	/// Null and empty input both store string.Empty, so the format template is never null.
	/// </summary>
	public string text 
	{
		get {return _text;}
		set 
		{
			if (string.IsNullOrEmpty(value))
			{
				if (!string.IsNullOrEmpty(_text))
				{
					_text = string.Empty;
				}
			}
			else if (_text != value) 
			{
				_text = value;
			}
		}
	}
	[SerializeField,HideInInspector]
	private string _text = string.Empty;
	
	
	public bool formatEntireText; // Set true if you wish to use format in the _text variable. If false, only the first parameter is used to set the text.
	public bool useLocalization;
	public string localizationKey;
	public List<UIPropertyType> parameters = new List<UIPropertyType>();
	
	public List<string> formats = new List<string>();

	private UILabel _uiLabel;
	private List<object> _derivedParameters = new List<object>(); // holds the same property that were used to format
	private List<object> _formatParameters = new List<object>(); // formatted property that will be passed to the String.Format function

	void Start () 
	{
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
		_uiLabel = GetComponent<UILabel>();
		_formatParameters = new List<object>();
		_derivedParameters = new List<object>();
		
		// Both lists are pre-filled so that slots can be assigned by index, one per parameter.
		for (int i = 0; i < parameters.Count; i++)
		{
			_formatParameters.Add(null);
			_derivedParameters.Add(null);
		}
		
		for (int i = 0; i < parameters.Count; i++)
		{
			_derivedParameters[i] = MenuController.GetInstance().GetProperty(parameters[i]);
		}
		
		setText();
	}
	
	private void setText()
	{
		for ( int i = 0; i < _derivedParameters.Count; i++)
		{
			// A missing or empty format falls back to ToString. With a format, the int 7 and "D3"
			// give "007".
			if (formats.Count < i+1 || string.IsNullOrEmpty(formats[i]))
			{
				_formatParameters[i] = _derivedParameters[i].ToString();	
			}
			else if (_derivedParameters[i] is float)
			{
				_formatParameters[i] = ((float)_derivedParameters[i]).ToString(formats[i]);
			}
			else if (_derivedParameters[i] is int)
			{
				_formatParameters[i] = ((int)_derivedParameters[i]).ToString(formats[i]);
			}
			else 
			{
				Debug.LogWarning("Formatting not supported for " + _derivedParameters[i].ToString() + ": " + _derivedParameters[i].GetType().ToString());
				_formatParameters[i] = _derivedParameters[i].ToString();	
			}
		}
		
		if (formatEntireText)
		{
			// Here text is a composite format such as "{0} / {1}", and each slot fills its index,
			// so slots "3" and "10" give "3 / 10".
			_uiLabel.text = string.Format(_text,_formatParameters.ToArray());
		}
		else 
		{
			// Without formatEntireText, text is ignored and only the first formatted slot is
			// shown.
			_uiLabel.text = _derivedParameters.Count > 0 ? _formatParameters[0].ToString() : string.Empty;
		}
	}
	
	private void onPropertyChanged(UIPropertyType type, object val)
	{
		// The loop continues after a match, so a property listed twice updates every slot that
		// uses it, and setText runs once per match.
		for (int i = 0 ; i < parameters.Count; i++)
		{
			if (type == parameters[i])
			{
				_derivedParameters[i]= val;
				setText();
			}
		}
	}
	
	void Update()
	{
	}
	

}
