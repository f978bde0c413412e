// Stand-in for the Android activity behind Unity's Java bridge (no Android here): it takes
// "AdVisible", "AdGone" and "NativeBack", logs each and keeps whether the ad is shown.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public bool adVisible;

        public void Call(string methodName)
        {
            if (methodName == "AdVisible") adVisible = true;
            else if (methodName == "AdGone") adVisible = false;
            else if (methodName != "NativeBack") throw new System.Exception("no method " + methodName);
            Debug.Log("activity: " + methodName);
        }
    }

    /// <summary>Only the Unity player class is there; any other name throws, as off Android.</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            if (className != "com.unity3d.player.UnityPlayer") throw new System.Exception("class not found: " + className);
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
        {
            if (fieldName != "currentActivity") throw new System.Exception("no field " + fieldName);
            return new T();
        }
    }
}
