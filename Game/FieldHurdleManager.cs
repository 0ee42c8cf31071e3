// The run's pool of Hurdle objects.
using UnityEngine;

/// <summary>
/// Pool manager for Hurdle objects; all of its behaviour comes from FieldBaseManager.
/// </summary>
public class FieldHurdleManager : FieldBaseManager<Hurdle>
{
}
