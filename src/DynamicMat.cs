/*
 * Serializable holder pairing one renderer with a normal and an invisible material.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DynamicMat
{
	public Renderer renderer = null;
	public Material matNormal = null;
	public Material matInvisible = null;
}
