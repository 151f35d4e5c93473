using UnityEngine;

/// <summary>This interface is used by PhotonView's "Observed component" field.</summary>
/// <remarks>
/// Implement OnPhotonSerializeView to make it easier to make your class "observable" by PUN.
/// </remarks>
/// <example>
/// public class Health : MonoBehaviour, IPunObservable
/// {
///    [SerializeField] private float currentHealth = 10.0f;
///
///    void IPunObservable.OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
///    {
///        if (stream.isWriting)
///        {
///            stream.SendNext(currentHealth);
///        }
///        else
///        {
///            this.currentHealth = (float)stream.ReceiveNext();
///        }
///    }
/// }
/// </example>
public interface IPunObservable
{
    /// <summary>In this method, you write all OnSerialize data that should be owned and controlled by this client.
    /// You might send health values, level progression, whatever usually owned by a player who is responsible in a match.</summary>
    /// <param name="stream">Write OnSerialize data into this. Sent every PhotonNetwork.sendRateOnSerialize.</param>
    /// <param name="info">Some limited context info about who is sending the OnSerialize update.</param>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
