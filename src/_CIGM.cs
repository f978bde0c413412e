/*
 * Starts the game: tries to reach the Android activity and marks the platform non-Android if that
 * throws, builds the static MAPS prefab lookup other scripts read, activates Play Games, and loads
 * the menu once sign-in reports back. Update passes the back key to the activity on Android.
 */
using UnityEngine;
using System.Collections.Generic;

public class _CIGM : MonoBehaviour
{
    public static Dictionary<string, GameObject> MAPS;
    public static AndroidJavaObject _Plugins=null;

    public static bool isAndroid=true;
	void Start()
	{
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            _Plugins = jc.GetStatic<AndroidJavaObject>("currentActivity");
            _Plugins.Call("AdVisible");
        }
        catch (System.Exception)
        {
            // Any failure reaching the activity, as when running off Android, clears isAndroid so
            // later native calls are skipped.
            isAndroid = false;
        }
        
        MAPS = new Dictionary<string, GameObject>();

        for (int type = 1; type <= 2; type++)
        {
            for (int stage = 1; stage <= 10; stage++)
            {
                // Key is stage digits then type digit: stage 10, type 2 gives "102" and loads
                // "Prefabs/map10b".
                MAPS.Add(stage.ToString()+type.ToString(), LoadPrefab(stage, (type == 1) ? "a" : "b"));
            }
        }

        MAPS.Add("KillEffect", Resources.Load<GameObject>("Prefabs/Effect/KillEffect"));
        /**
         * 安卓平台launcher
         */

        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = false;
        GooglePlayGames.PlayGamesPlatform.Activate();
        // The callback loads the menu whether sign-in succeeded or not.
        Social.localUser.Authenticate((bool success) =>
        {
            NextMenu();
        });
	}
    void NextMenu()
    {
        Application.LoadLevel("menu");
    }
	void Update()
	{
        // GetKeyDown is true only on the frame of the press, so NativeBack is called once a press.
        if (Input.GetKeyDown(KeyCode.Escape) && isAndroid)
        {
            _Plugins.Call("NativeBack");
        }
	}

    GameObject LoadPrefab(int stage, string type)
    {
        string resourceName = "Prefabs/map" + stage.ToString() + type;
        return Resources.Load<GameObject>(resourceName);
    }
}
