// The run's pool of score labels (FieldLabel).
using UnityEngine;

/// <summary>
/// Pool manager for FieldLabel objects; the pooling comes from FieldBaseManager.
/// </summary>
public class FieldLabelManager : FieldBaseManager<FieldLabel>
{
	/// <summary>
	/// The label the pool copies; callers read its depth and its parent.
	/// </summary>
	public FieldLabel targetLabel
	{
		get { return targetObject; }
	}

	public FieldLabel GetNextFieldLabel()
	{
		return GetNextFieldObject();
	}
}
