/*
 * Loads the named scene asynchronously at start and copies its progress into the bar's fill every
 * frame until loading finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class Loader : MonoBehaviour {
	public Image loadingBar;
	public string scene;
	AsyncOperation async;

	void Start () {
		async = SceneManager.LoadSceneAsync(scene);

		StartCoroutine(Load());
	}
	
	IEnumerator Load() {
		while(!async.isDone) {
			loadingBar.fillAmount = async.progress;
			yield return null;
		}
	}
}
