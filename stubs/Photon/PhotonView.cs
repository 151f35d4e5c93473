// Stand-in for Photon Unity Networking (PUN Classic): its types and PhotonView, written from the
// calls the game's scripts make. Not PUN itself; PhotonNetwork.cs does the client's networking.
using System;

public enum PhotonTargets { All, AllBuffered, MasterClient }

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public class PhotonPlayer {
    public int ID;
    public string NickName;
}

public class RoomOptions {
    public bool IsVisible = true, IsOpen = true;
    public byte MaxPlayers;
}

public class TypedLobby {
    public static readonly TypedLobby Default = new TypedLobby();
}

public class RoomInfo {
    public string Name;
    public bool IsVisible, IsOpen;
    public int PlayerCount, MaxPlayers;
}

public class Room : RoomInfo { }

public class PhotonStream { }

public class PhotonMessageInfo { }

namespace Photon {
    public class MonoBehaviour : UnityEngine.MonoBehaviour {
        public PhotonView photonView => GetComponent<PhotonView>();
    }
}

public class PhotonView : Photon.MonoBehaviour {
    // set by the scene
    public int viewID;

    // All and AllBuffered go to the others and run here; MasterClient runs here only on the master.
    public void RPC(string _methodName, PhotonTargets _target, params object[] _parameters) {
        if (_target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient) {
            PhotonNetwork.Execute(viewID, _methodName, _parameters);
            return;
        }
        PhotonNetwork.SendRpc(new[] { "others", "buffered", "master" }[(int)_target], viewID, _methodName, _parameters);
        if (_target != PhotonTargets.MasterClient) PhotonNetwork.Execute(viewID, _methodName, _parameters);
    }

    public void RPC(string _methodName, PhotonPlayer _targetPlayer, params object[] _parameters) {
        if (_targetPlayer.ID == PhotonNetwork.actorId) {
            PhotonNetwork.Execute(viewID, _methodName, _parameters);
        } else {
            PhotonNetwork.SendRpc(_targetPlayer.ID.ToString(), viewID, _methodName, _parameters);
        }
    }
}
