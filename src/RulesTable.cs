/*
 * A component that holds no fields and no methods.
 */
using UnityEngine;

public class RulesTable : MonoBehaviour
{
}
