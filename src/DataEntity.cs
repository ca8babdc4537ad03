using UnityEngine;

/// <summary>
/// Base of the components that only hold data set in the editor.
/// </summary>
public class DataEntity : MonoBehaviour
{
}
