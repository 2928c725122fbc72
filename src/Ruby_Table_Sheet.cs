/*
 * An empty ScriptableObject type that declares no fields of its own.
 */
using UnityEngine;

public class Ruby_Table_Sheet : ScriptableObject
{
}
