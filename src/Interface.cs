/// <summary>
/// Layout settings in pixels. No ad service is part of this project, so no banner shows.
/// </summary>
public static class Interface
{
	public static bool BannerShow = false;
	public static float bannerSizeY = 50f;
	public static float defaultButtonSizeX = 64f;
	public static float defaultButtonSizeY = 64f;
}
