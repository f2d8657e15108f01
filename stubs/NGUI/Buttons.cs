// Stand-ins for NGUI's UIButtonMessage, UIButton and EventDelegate: OnClick, which the host sends,
// reaches the wired receivers.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName))
			return;
		if (target == null)
			target = gameObject;
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

[Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate()
	{
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute()
	{
		if (target != null)
			Engine.Call(target, methodName, null);
	}
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (!enabled)
			return;
		foreach (EventDelegate d in onClick)
			d.Execute();
	}
}

/// <summary>
/// Moves its transform from from to to over duration while enabled, then disables itself.
/// </summary>
public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;
	float factor;

	public void ResetToBeginning()
	{
		factor = 0f;
		transform.localPosition = from;
	}

	public void Play(bool forward)
	{
		enabled = true;
	}

	void Update()
	{
		factor = duration > 0f ? factor + Time.deltaTime / duration : 1f;
		if (factor >= 1f)
		{
			factor = 1f;
			enabled = false;
		}
		transform.localPosition = from + (to - from) * factor;
	}
}
