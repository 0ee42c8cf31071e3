// The run's pool of Fireball objects.
using UnityEngine;

/// <summary>
/// Pool manager for Fireball objects; all of its behaviour comes from FieldBaseManager.
/// </summary>
public class FieldFireballManager : FieldBaseManager<Fireball>
{
}
