// The run's pool of Cloud objects.
using UnityEngine;

/// <summary>
/// Pool manager for Cloud objects; all of its behaviour comes from FieldBaseManager.
/// </summary>
public class FieldCloudManager : FieldBaseManager<Cloud>
{
}
