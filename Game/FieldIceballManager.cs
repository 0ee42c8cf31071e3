// The run's pool of Iceball objects.
using UnityEngine;

/// <summary>
/// Pool manager for Iceball objects; all of its behaviour comes from FieldBaseManager.
/// </summary>
public class FieldIceballManager : FieldBaseManager<Iceball>
{
}
