// The run's pool of Effect objects.
using UnityEngine;

/// <summary>
/// Pool manager for Effect objects; all of its behaviour comes from FieldBaseManager.
/// </summary>
public class FieldEffectManager : FieldBaseManager<Effect>
{
}
