/// <summary>
/// The eight directions a flick can take: four straight, four diagonal.
/// </summary>
public enum FlickDirections
{
	eFlickDirectionUp,
	eFlickDirectionDown,
	eFlickDirectionLeft,
	eFlickDirectionRight,
	eFlickDirectionUpperLeft,
	eFlickDirectionUpperRight,
	eFlickDirectionLowerLeft,
	eFlickDirectionLowerRight
}
