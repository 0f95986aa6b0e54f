/*
 * Clean creates the Android DataCleaner Java object, calls its Clean method and disposes it.
 */
using UnityEngine;

public class CleanData : MonoBehaviour {

	public void Clean()
    {
        UnityEngine.Debug.Log("_Unity_TryClean");
       using (var cleaner = new AndroidJavaObject("com.uap.gamedatacleaner.DataCleaner"))
       {
           cleaner.Call("Clean");
       }

    }
}
