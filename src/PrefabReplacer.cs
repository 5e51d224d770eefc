using UnityEngine;

public class PrefabReplacer : MonoBehaviour {
	
	[System.Serializable]
	public class PrefabItem {
		public string id;
		public GameObject prefab;
	}
	public PrefabItem[] prefabItems;
	
	/// <summary>
	/// Instantiates the prefab listed under id as a child of container. Null for an unknown id.
	/// </summary>
	public GameObject Instantiate(Transform container, string id) {
		for (int i = 0; i < prefabItems.Length; i++) {
			if (prefabItems[i].id == id) {
				GameObject go = (GameObject)Instantiate(prefabItems[i].prefab);
				go.transform.parent = container;
				go.transform.localPosition = Vector3.zero;
				return go;
			}
		}
		Debug.LogWarning("No prefab with id " + id);
		return null;
	}
}
