/*
 * Holds shared scene references: spawned players, one board slot per player, and both areas.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameHandler : MonoBehaviour
{
    public List<PlayerData> playerData = new List<PlayerData>();
    public GameObject[] boardSlots;
    public Area areaPlayer;
    public Area areaBoard;
}
