using UnityEngine;

/// <summary>
/// The hints' help page; its content is in the prefab, like RulesTable's.
/// </summary>
public class TipsTable : MonoBehaviour
{
}
