using UnityEngine;

public static class TransformUtil {
	
	/// <summary>
	/// The T on the loaded scene's GameObject named name, active or not. Null when there is none.
	/// </summary>
	public static T GetComponent<T>(string name) where T : Component {
		T[] found = Resources.FindObjectsOfTypeAll<T>();
		for (int i = 0; i < found.Length; i++) {
			if (found[i].name == name)
				return found[i];
		}
		return null;
	}
}
