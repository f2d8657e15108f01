using UnityEngine;

public class LoadResources : MonoBehaviour {

	/// <summary>
	/// Instantiates the prefab rootName/path under parent and names it path, so the part can be found
	/// again by that name.
	/// </summary>
	protected GameObject ObjectResourcesLoad(GameObject parent, string rootName, string path)
	{
		GameObject obj = Instantiate(Resources.Load(rootName + "/" + path)) as GameObject;
		obj.transform.parent = parent.transform;
		obj.transform.localScale = Vector3.one;
		obj.name = path;
		return obj;
	}
}
