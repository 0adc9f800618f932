/*
 * Steps through Views in a loop, hiding the current view and showing the next.
 */
using UnityEngine;

public class CameraSwitchScript : MonoBehaviour {

	public GameObject[] Views;
	private int CurrentView;

	void CameraSwitch()
	{
		Views[CurrentView].SetActive(false);
		CurrentView = (CurrentView + 1) % Views.Length;
		Views[CurrentView].SetActive(true);
	}
}
