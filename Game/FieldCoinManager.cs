// The run's pool of Coin objects.
using UnityEngine;

/// <summary>
/// Pool manager for Coin objects; all of its behaviour comes from FieldBaseManager.
/// </summary>
public class FieldCoinManager : FieldBaseManager<Coin>
{
}
