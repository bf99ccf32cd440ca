/*
 * Adds no behaviour; the component has no fields or methods.
 */
using UnityEngine;

public class BannerBtn : MonoBehaviour {
}
