// Unity's part: what the scene and the card prefab hold, the host, and the mouse.
using System;
using System.Linq;
using TMPro;
using Unity.Collections;
using Unity.Netcode;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Table builds a scene, deals cards and stands in for the mouse.
/// </summary>
public static class Table
{
    /// <summary>
    /// Creates a named object, casts its transform to RectTransform and sets its parent, local
    /// position and size; with a null parent the local position is also the world position.
    /// </summary>
    static RectTransform Make(string name, Transform parent, Vector3 position, Vector2 size)
    {
        var rect = (RectTransform)new GameObject(name).transform;
        rect.parent = parent;
        rect.localPosition = position;
        rect.sizeDelta = size;
        return rect;
    }

    /// <summary>
    /// Lays out the canvas, board and player's area, starts the host, then spawns one player object
    /// for each client id from 0 to players - 1. The GameHandler must exist before the spawns,
    /// since each PlayerData finds it by name in OnNetworkSpawn. The host must start first because
    /// spawning goes through NetworkManager.Singleton.
    /// </summary>
    public static GameHandler Build(int players)
    {
        var canvas = Make("Canvas", null, new Vector3(960, 540, 0), new Vector2(1920, 1080));
        canvas.gameObject.AddComponent<Canvas>();
        var gameHandler = new GameObject("-GameHandler").AddComponent<GameHandler>();
        gameHandler.areaBoard = Make("Board", canvas, new Vector3(0, 150, 0), new Vector2(1600, 600)).gameObject.AddComponent<Area>();
        gameHandler.areaPlayer = Make("PlayerArea", canvas, new Vector3(0, -400, 0), new Vector2(1600, 200)).gameObject.AddComponent<Area>();
        // Slots sit 400 apart from x -200 in the board's space, so two players get slots at -200
        // and 200.
        gameHandler.boardSlots = Enumerable.Range(0, players)
            .Select(i => Make("BoardSlot" + i, gameHandler.areaBoard.transform, new Vector3(400 * i - 200, 0, 0), new Vector2(100, 150)).gameObject)
            .ToArray();
        new GameObject("NetworkManager").AddComponent<NetworkManager>().StartHost();
        for (int i = 0; i < players; i++) {
            var player = new GameObject("Player" + i);
            player.AddComponent<PlayerData>();
            player.AddComponent<NetworkObject>().SpawnAsPlayerObject((ulong)i);
        }
        return gameHandler;
    }

    /// <summary>
    /// Builds a card under the object found by the name Canvas. It adds an image, sprites named for
    /// the four suits and the back, and two corner texts, then sets the card's network name and
    /// hands name, card and point to InitRpc.
    /// </summary>
    public static Card Deal(string name, int card, Vector3 point)
    {
        var rect = Make("Card", GameObject.Find("Canvas").transform, Vector3.zero, new Vector2(100, 150));
        var result = rect.gameObject.AddComponent<Card>();
        result.imageCard = rect.gameObject.AddComponent<Image>();
        result.cardSprites = new[] { "Hearts", "Spades", "Clubs", "Diamonds", "Back" }.Select(n => new Sprite { name = n }).ToArray();
        result.textLeftTop = Make("TextLeftTop", rect, Vector3.zero, Vector2.zero).gameObject.AddComponent<TMP_Text>();
        result.textRightBottom = Make("TextRightBottom", rect, Vector3.zero, Vector2.zero).gameObject.AddComponent<TMP_Text>();
        result.cardName.Value = new FixedString32Bytes(name);
        result.InitRpc(name, card, point);
        return result;
    }

    public static void Main()
    {
        Build(2);
        var card = Deal("HA", 0, new Vector3(-100, -400, 0));
        Input.mousePosition = card.transform.position;
        card.OnBeginDrag(null);
        // The board is centred at (960, 690) and is 1600 by 600, so it spans x 160 to 1760 and y
        // 390 to 990, and this drop point lies on it.
        Input.mousePosition = new Vector3(1200, 700, 0);
        card.OnDrag(null);
        card.OnEndDrag(null);
        Console.WriteLine("HA lands on the board at " + card.transform.position);
    }
}
