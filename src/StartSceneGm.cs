using UnityEngine;

public class StartSceneGm : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void GameLoad()
    {
        // The mode comes from the first two characters of the object name, so "03..." gives 3.
        // Shorter or non-numeric names throw.
        int type = int.Parse(this.transform.name.Substring( 0, 2));
        PlayerPrefs.SetInt("type", type);
        Application.LoadLevel("game");
    }
}
