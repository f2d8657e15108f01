/*
 * Raises an NGUI UIRoot's manual height on screens narrower than the manualWidth by manualHeight
 * reference, recomputing it in Awake and again every frame, in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NGUIUtilScalableUIRoot : MonoBehaviour
{
	private UIRoot uiRoot_;
	public int manualWidth = 960;
	public int manualHeight = 640;

	void Awake()
	{
		uiRoot_ = GetComponent<UIRoot>();
		if (!uiRoot_ || manualWidth <= 0 || manualHeight <= 0) return;

		int newHeight = manualHeight;
		// aspect compares the reference ratio with the screen's; above 1 the screen is narrower,
		// so height grows. At 1024x768 against 960x640: 768*960/(1024*640) = 1.125, giving 720.
		float aspect = (float)(Screen.height * manualWidth) / (float)(Screen.width * manualHeight);
		if (aspect > 1f)
		{
			newHeight = (int)(newHeight * aspect);
		}
		if (uiRoot_.manualHeight != newHeight) uiRoot_.manualHeight = newHeight;
		// Opening the minimum and maximum limits keeps UIRoot from clamping the computed height.
		if (uiRoot_.minimumHeight > 1) uiRoot_.minimumHeight = 1;
		if (uiRoot_.maximumHeight < int.MaxValue) uiRoot_.maximumHeight = int.MaxValue;
	}

	void Update()
	{
		if (!uiRoot_ || manualWidth <= 0 || manualHeight <= 0) return;

		int newHeight = manualHeight;
		float aspect = (float)(Screen.height * manualWidth) / (float)(Screen.width * manualHeight);
		if (aspect > 1f)
		{
			newHeight = (int)(newHeight * aspect);
		}
		if (uiRoot_.manualHeight != newHeight) uiRoot_.manualHeight = newHeight;
		if (uiRoot_.minimumHeight > 1) uiRoot_.minimumHeight = 1;
		if (uiRoot_.maximumHeight < int.MaxValue) uiRoot_.maximumHeight = int.MaxValue;
	}
}
