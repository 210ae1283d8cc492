/// <summary>
/// Names three background images: MainImage, Layer1 and Layer2, numbered 0 to 2.
/// </summary>
public enum BGImagesState
{
	MainImage,
	Layer1,
	Layer2
}
