using UnityEngine;
using UnityEngine.SceneManagement;

public class LogoScript : MonoBehaviour {

	private float timer;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void GoMain()
	{
		SceneManager.LoadScene(1);
	}
}
