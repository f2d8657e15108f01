using UnityEngine;

/// <summary>
/// A short sway of the target's z rotation, back to 0.
/// </summary>
public class rotationEffect : MonoBehaviour {

	// 揺れの時間(秒)と角度
	[SerializeField]
	private float time_play = 0.5f;
	[SerializeField]
	private float angle = 10f;

	// 経過時間 (停止中は-1)
	private float time_now = -1f;

	public void play()
	{
		time_now = 0f;
	}

	void Update()
	{
		if (time_now < 0f) return;
		time_now += Time.deltaTime;
		float z = 0f;
		if (time_now < time_play)
			z = angle * (float)System.Math.Sin(time_now / time_play * System.Math.PI * 4) * (1f - time_now / time_play);
		else
			time_now = -1f;
		transform.localRotation = Quaternion.Euler(0, 0, z);
	}
}
