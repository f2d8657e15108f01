using UnityEngine;

public static class TransformExtension
{
	// ローカル座標のyだけ変更
	public static void SetLocalPositionY(this Transform transform, float y)
	{
		transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
	}
}
