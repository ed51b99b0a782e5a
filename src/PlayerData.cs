/*
 * Adds each spawned player to the list held by the object named -GameHandler.
 */
using Unity.Netcode;
using UnityEngine;

public class PlayerData : NetworkBehaviour
{
    public override void OnNetworkSpawn()
    {
        GameObject.Find("-GameHandler").GetComponent<GameHandler>().playerData.Add(this);
    }
}
