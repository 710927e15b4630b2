/*
 * Holds the UI text, image, button and check mark for one job row.
 */
using UnityEngine;
using UnityEngine.UI;

public class JobEntry : MonoBehaviour 
{
	public Text jobName;
	public Button jobButton;
	public Text jobRate;
	public Text jobExp;
	public Image jobImage;
	public GameObject checkMark;
}
