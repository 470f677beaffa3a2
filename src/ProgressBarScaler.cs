using UnityEngine;

/// <summary>
/// A bar with a label: the bar's x scale shows progress from 0 to 1.
/// </summary>
public class ProgressBarScaler : MonoBehaviour 
{
	public TextMesh Text;
	public Transform Bar;

	public void SetProgress(float progress)
	{
		Bar.localScale = new Vector3(Mathf.Clamp01(progress), Bar.localScale.y, Bar.localScale.z);
	}
}
