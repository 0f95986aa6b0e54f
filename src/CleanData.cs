using UnityEngine;

public class CleanData : MonoBehaviour {

	public void Clean()
    {
        UnityEngine.Debug.Log("_Unity_TryClean");
       // Game data is cleared by the Java class; any Java exception propagates to the caller.
       new AndroidJavaObject("com.uap.gamedatacleaner.DataCleaner").Call("Clean");     

    }
}
