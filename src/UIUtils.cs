using UnityEngine;

public class UIUtils
{
	/// <summary>
	/// Instantiates the prefab at path under Resources and keeps its T in instance.
	/// </summary>
	public static void LoadPrefab<T>(ref T instance, string path, bool dontDestroyOnLoad, bool active) where T : Component
	{
		GameObject obj = (GameObject) Object.Instantiate(Resources.Load(path));
		if(dontDestroyOnLoad){
			Object.DontDestroyOnLoad(obj);
		}
		obj.SetActive(active);
		instance = obj.GetComponent<T>();
	}
}
