// Stand-in for Amazon GameCircle's Unity plug-in: where its pop-ups appear.
public enum GameCirclePopupLocation {
	TOP_LEFT,
	TOP_CENTER,
	TOP_RIGHT,
	BOTTOM_LEFT,
	BOTTOM_CENTER,
	BOTTOM_RIGHT
}
