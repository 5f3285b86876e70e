using UnityEngine;

/// <summary>
/// The scene's interface: LeftUpText at the upper left while playing, else a win or lose screen.
/// </summary>
public class UserInterface : MonoBehaviour
{
	public static UserInterface Instance;

	public InterfaceMode Mode = InterfaceMode.Game;
	public string LeftUpText = "";

	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////

	void Awake ()
	{
		Instance = this;
	}

	void OnGUI ()
	{
		Rect centre = new Rect(Screen.width * 0.25f, Screen.height * 0.4f, Screen.width * 0.5f, Screen.height * 0.2f);
		switch(Mode)
		{
			case InterfaceMode.Game:
			GUI.Label(new Rect(10, 10, Screen.width * 0.5f, 30), LeftUpText);
			break;

			case InterfaceMode.Win:
			GUI.Label(centre, "You win!");
			break;

			case InterfaceMode.Loose:
			GUI.Label(centre, "You lose!");
			break;
		}
	}
}
