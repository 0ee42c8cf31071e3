/*
 * Uses the generic FieldBaseManager for OddCloud objects and adds nothing of its own.
 */
using UnityEngine;

public class FieldOddCloudManager : FieldBaseManager<OddCloud>
{
}
