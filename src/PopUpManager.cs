using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup panel is the object that holds the heading and message texts.
/// </summary>
public class PopUpManager : MonoBehaviour {

	public Text	popUpHeadingText;
	public Text	popUpMessageText;

	public void DisplayPopUp(){
		popUpHeadingText.transform.parent.gameObject.SetActive(true);
	}
}
