using UnityEngine;

/// <summary>
/// MonoBehaviorHelper under the name that the services and their callers use.
/// </summary>
public class Singleton<T> : MonoBehaviorHelper<T> where T : MonoBehaviour
{
}
