using UnityEngine;

/// <summary>
/// The continue prompt's purchase button.
/// </summary>
public class IAPBtn : MonoBehaviour {
}
