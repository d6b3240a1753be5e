using UnityEngine;

//The truck's flags that the trash lift (setParent) handles, and the count of trash it took
public class Truck : MonoBehaviour {

	public static bool TrashCapOpen;
	public static bool TrashCapClose;
	public static bool TrashPick;
	public static int TrigTrash;
}
