using UnityEngine;

/// <summary>
/// The missions page's script; the menu only keeps a reference to it.
/// </summary>
public class Achievement : MonoBehaviour
{
}
