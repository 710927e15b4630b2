/*
 * Groups the text, button and image elements that display one major.
 */
using UnityEngine;
using UnityEngine.UI;

public class MajorEntry : MonoBehaviour {
	public Text majorName;
	public Button majorButton;
	public Text credits;
	public Text description;
	public Image majorImage;
}
