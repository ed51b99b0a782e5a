// Stand-in for Netcode for GameObjects (Unity.Netcode) and Unity.Collections, which no registry serves:
// one host, an Rpc runs where it is called, a call from another client is the same call with its id,
// and IsServer false plays a client.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Collections
{
    /// <summary>
    /// Holds a string of any length, unlike Unity.Collections' FixedString32Bytes, whose capacity
    /// is 29 bytes of UTF-8.
    /// </summary>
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
        /// <summary>
        /// The target is ignored here, while Netcode delivers the call to the SendTo target.
        /// </summary>
        public RpcAttribute(SendTo target) { }
    }

    public class NetworkVariable<T>
    {
        T value;
        public T Value
        {
            get => value;
            set => this.value = NetworkManager.Singleton.IsServer ? value : throw new InvalidOperationException();
        }

        public NetworkVariable(T value, NetworkVariableReadPermission read, NetworkVariableWritePermission write)
        {
            this.value = value;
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
        public bool IsListening, IsServer;
        public ulong LocalClientId;
        public NetworkSpawnManager SpawnManager = new NetworkSpawnManager();

        public bool StartHost()
        {
            Singleton = this;
            return IsListening = IsServer = true;
        }
    }

    public class NetworkSpawnManager
    {
        internal readonly Dictionary<ulong, NetworkObject> playerObjects = new Dictionary<ulong, NetworkObject>();
        public NetworkObject GetPlayerNetworkObject(ulong clientId) => playerObjects[clientId];
    }

    public class NetworkObject : MonoBehaviour
    {
        public void SpawnAsPlayerObject(ulong clientId)
        {
            NetworkManager.Singleton.SpawnManager.playerObjects[clientId] = this;
            gameObject.SendMessage("OnNetworkSpawn");
        }
    }
}
