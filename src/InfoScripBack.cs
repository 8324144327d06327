using UnityEngine;
using UnityEngine.SceneManagement;

public class InfoScripBack : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Returns to build index 1, the scene opened after sign-in.
    /// </summary>
    public void Back()
    {
        SceneManager.LoadScene(1);
    }
}
