// Stand-in for Netcode for GameObjects (Unity.Netcode) and Unity.Collections, which no registry serves:
// one host, an Rpc runs where it is called, and a call from another client is the same call with its id.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Collections
{
    public record struct FixedString32Bytes(string value)
    {
        public override string ToString() => value;
    }
}

namespace Unity.Netcode
{
    public enum SendTo { Server, ClientsAndHost }
    public enum NetworkVariableReadPermission { Everyone }
    public enum NetworkVariableWritePermission { Server }

    public class RpcAttribute : Attribute
    {
        public RpcAttribute(SendTo target) { }
    }

    public class NetworkVariable<T>
    {
        public T Value;

        public NetworkVariable(T value, NetworkVariableReadPermission read, NetworkVariableWritePermission write)
        {
            Value = value;
        }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public NetworkManager NetworkManager => NetworkManager.Singleton;
        public virtual void OnNetworkSpawn() { }
    }

    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager Singleton;
        public bool IsListening;
        public ulong LocalClientId;
        public Dictionary<ulong, NetworkClient> ConnectedClients = new Dictionary<ulong, NetworkClient>();

        public bool StartHost()
        {
            Singleton = this;
            return IsListening = true;
        }
    }

    public class NetworkClient
    {
        public NetworkObject PlayerObject;
    }

    public class NetworkObject : MonoBehaviour
    {
        public void SpawnAsPlayerObject(ulong clientId)
        {
            NetworkManager.Singleton.ConnectedClients[clientId] = new NetworkClient { PlayerObject = this };
            gameObject.SendMessage("OnNetworkSpawn");
        }
    }
}
