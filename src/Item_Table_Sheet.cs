/*
 * An empty ScriptableObject type that declares no fields of its own.
 */
using UnityEngine;

public class Item_Table_Sheet : ScriptableObject
{
}
