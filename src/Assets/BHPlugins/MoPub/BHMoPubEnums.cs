/// <summary>
/// Enums naming ad placement positions and four banner size options.
/// </summary>
public enum BHMoPubAdPosition
{
	TopLeft,
	TopCenter,
	TopRight,
	Centered,
	BottomLeft,
	BottomCenter,
	BottomRight
}

public enum BHMoPubBannerType
{
	Size320x50,
	Size300x250,
	Size728x90,
	Size160x600
}
