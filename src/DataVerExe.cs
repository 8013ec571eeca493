using UnityEngine;

/// <summary>
/// Data version component of the title scene.
/// </summary>
public class DataVerExe : MonoBehaviour {
}
