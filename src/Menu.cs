using UnityEngine;

public class Menu : MonoBehaviour
{
	// Tells the MenuManager scene which menu to open.
	public static int menuNumber;
}
