using UnityEngine;

/// <summary>
/// On a plot's target: dragging it up pulls the carrot out. The plot above it picks the carrot at
/// the first press, and its resistance makes the pull slower.
/// </summary>
public class pullEffect : MonoBehaviour {

	// 引き抜くのに必要な高さ
	[SerializeField]
	private float h_pull = 60f;

	// 収穫待ちの位置
	private Vector3 pos_set;

	// 抵抗 (未決定は-1)
	private float resist = -1f;

	public void init()
	{
		resist = -1f;
	}

	public void setPos(Vector3 pos)
	{
		pos_set = pos;
	}

	void OnPress(bool isDown)
	{
		if (!enabled) return;
		if (isDown)
		{
			if (resist < 0f)
				resist = transform.parent.GetComponent<FieldController>().getResist();
		}
		else
		{
			transform.localPosition = pos_set;
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (!enabled || resist < 0f) return;
		float y = transform.localPosition.y + delta.y * (1f - resist);
		if (y < pos_set.y) y = pos_set.y;
		transform.localPosition = new Vector3(pos_set.x, y, pos_set.z);
		if (y - pos_set.y >= h_pull)
		{
			enabled = false;
			transform.parent.GetComponent<FieldController>().pullFinish();
		}
	}
}
