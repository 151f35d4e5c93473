using UnityEngine;

/// <summary>
/// Provide instance source for PUN's network-relevant instantiations.
/// Customize using PhotonNetwork.PrefabPool
/// </summary>
/// <remarks>
/// This is the base of any custom instantiate/destroy implementation.
/// Note that PUN calls these methods only when it has to instantiate or destroy.
///
/// PUN will call Instantiate and Destroy like this:
/// PrefabPool.Destroy/.Instantiate().
/// </remarks>
public interface IPunPrefabPool
{
    /// <summary>
    /// prefabId names the prefab to supply at the given position and rotation.
    /// </summary>
    GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);

    /// <summary>
    /// Takes back an object that PUN no longer needs.
    /// </summary>
    void Destroy(GameObject gameObject);
}
