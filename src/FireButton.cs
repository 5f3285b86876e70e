using UnityEngine;

/// <summary>
/// Fire button placed on the right side of the playable screen area.
/// </summary>
public class FireButton : SmartButton
{
	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////

	protected override void Start ()
	{
		float width = Screen.width;
		// A top banner shrinks the usable screen height, so it is taken off before layout.
		float height = Interface.BannerShow ? Screen.height - Interface.bannerSizeY : Screen.height;//верхний баннер снизит размер экрана на размер баннера, нужно учитывать
		ControlRect = new Rect(width * 0.8f, height * 0.68f, Interface.defaultButtonSizeX*2, Interface.defaultButtonSizeY*2);
		// The rect must be set before base.Start runs.
		base.Start();
	}
}
