using UnityEngine;

/// <summary>
/// The store the build is made for.
/// </summary>
public enum Platform {
	iOS,
	AGAPlay,
	Amazon
}
