/*
 * A playing card on a UI canvas whose drag, drop and right-click flip are kept in step across a
 * Netcode session. The local pointer handlers send Rpcs to the server. The server updates the
 * server-written NetworkVariables and relays each event to every client and the host, where
 * LeanTween animates that copy of the card. isSelected works as a drag lock, so other clients
 * ignore pointer input while someone else holds the card. InitRpc runs UpdateCard, which looks up
 * _gameHandler, and the drag handlers need that lookup to have happened first.
 */
using TMPro;
using Unity.Collections;
using Unity.Netcode;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Card : NetworkBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// The rank shown in the corners is this text minus its first character. The sprite is chosen
    /// by which of the letters H, S, C or D the text contains.
    /// </summary>
    public NetworkVariable<FixedString32Bytes> cardName = new NetworkVariable<FixedString32Bytes>(
        new FixedString32Bytes(""),
        NetworkVariableReadPermission.Everyone,
        NetworkVariableWritePermission.Server);

    public NetworkVariable<bool> isHidden = new NetworkVariable<bool>(
        false,
        NetworkVariableReadPermission.Everyone,
        NetworkVariableWritePermission.Server);

    private Vector3 _offset;

    /// <summary>
    /// The server sets this when a drag begins. A drop clears it, except when the drop point is
    /// zero.
    /// </summary>
    public NetworkVariable<bool> isSelected = new NetworkVariable<bool>(
        false,
        NetworkVariableReadPermission.Everyone,
        NetworkVariableWritePermission.Server
    );

    private GameHandler _gameHandler;
    public Canvas canvas;

    public Sprite[] cardSprites;
    public Image imageCard;

    public TMP_Text textLeftTop;
    public TMP_Text textRightBottom;
    private bool _isItMeDragging = false;
    private Vector3 _startPosition;
    /// <summary>
    /// Holds the last value of areaPlayer.isMouseInsideArea that OnDrag saw, so only a change of
    /// that value triggers the hide and the Rpc.
    /// </summary>
    private bool wasLastOnBoard = true;

    [Rpc(SendTo.ClientsAndHost)]
    public void InitRpc(string name, int card, Vector3 animationPoint, bool hidden = false)
    {
        if (NetworkManager == null || !NetworkManager.IsListening) {
            return;
        }

        // Resets the card before the spring tween moves it to animationPoint. That point is kept
        // as the spot a cancelled drop returns to.
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;

        LeanTween.move(
           (RectTransform)transform,
           animationPoint,
           0.55f
       ).setEaseSpring();

        _startPosition = animationPoint;
        UpdateCard();
    }

    public void UpdateCard(bool hidden = false)
    {
        Debug.Log("InitClientRpc");
        Debug.Log("name: " + cardName.Value.ToString());
        Debug.Log("Hidden: " + isHidden.Value.ToString());

        // These lookups are the only place _gameHandler is assigned.
        _gameHandler = GameObject.Find("-GameHandler").GetComponent<GameHandler>();
        canvas = GameObject.Find("Canvas").GetComponent<Canvas>();

        SetHidden(isHidden.Value);
        // For example, "H10" shows "10" in both corners.
        var rank = cardName.Value.ToString().Substring(1);
        textLeftTop.text = rank;
        textRightBottom.text = rank;
    }

    [Rpc(SendTo.Server)]
    public void NotifyServerOfDragRpc(ulong sender) {
        if (NetworkManager == null || !NetworkManager.IsListening) {
            return;
        }
        Debug.Log(sender.ToString() + " dragged");
        isSelected.Value = true;
        NotifyClientsOfDragRpc();
    }
   
    [Rpc(SendTo.Server)]
    public void NotifyServerOfDropRpc(ulong sender, Vector2 dropPoint) {
        if (NetworkManager == null || !NetworkManager.IsListening) {
            return;
        }
        Debug.Log(sender.ToString() + " dropped");
        // A zero point means the card went into the player area, so the lock stays. Board drops
        // and the (-1337, -1337) cancel both clear it.
        if (dropPoint != Vector2.zero) {
            isSelected.Value = false;
        }

        NotifyClientsOfDropRpc(sender, dropPoint);
    }

    [Rpc(SendTo.ClientsAndHost)]
    public void NotifyClientsOfDragRpc() {
        if (NetworkManager == null || !NetworkManager.IsListening) {
            return;
        }

        // Each copy remembers where the drag started before it scales the card up to show it is
        // lifted.
        _startPosition = transform.position;
        LeanTween.scale(
           (RectTransform)transform,
           Vector3.one*1.2f,
           0.2f
       ).setEaseInSine();
    }

    [Rpc(SendTo.ClientsAndHost)]
    public void NotifyClientsOfDropRpc(ulong sender, Vector2 dropPoint) {

        if (NetworkManager == null || !NetworkManager.IsListening) {
            return;
        }

        LeanTween.scale(
            (RectTransform)transform,
            Vector3.one,
            0.2f
        ).setEaseInSine();

        // On a cancelled drop, remote copies only scale back. The dragging client snaps its own
        // card back in OnEndDrag.
        if (dropPoint == new Vector2(-1337, -1337)) {
            return;
        }

        // The sender already placed the card under its pointer, so only the other peers move it.
        if (NetworkManager.Singleton.LocalClientId == sender) {
            return; 
        }

        Vector2 localPosition = Vector2.zero;
        RectTransform rect = GetComponent<RectTransform>();
        // A zero point sends the card to the sender's board slot. The sender's PlayerData index in
        // playerData picks the slot. The slot's world position goes to screen space, then to a
        // local point in the card's parent, which the card tweens to.
        if (dropPoint == Vector2.zero) {
            var player = NetworkManager.Singleton.SpawnManager.GetPlayerNetworkObject(sender).GetComponent<PlayerData>();
            var playerId = _gameHandler.playerData.IndexOf(player);
            var boardSlot = _gameHandler.boardSlots[playerId];
            RectTransform rectBoard = boardSlot.transform.parent.GetComponent<RectTransform>();

            RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)transform.parent,  RectTransformUtility.WorldToScreenPoint(null, boardSlot.transform.position), null, out Vector2 position);
            localPosition = rectBoard.anchoredPosition;
            LeanTween.move(
               (RectTransform)transform,
               position,
               0.2f
           ).setEaseInSine();

            return;
        }

        var parent = (RectTransform)transform.parent;

        // The fractions from OnEndDrag are scaled by this peer's parent size. For example, (0.25,
        // -0.1) in an 800×600 parent gives an anchored position of (200, -60), so the layout holds
        // at any resolution.
        localPosition = new Vector2(dropPoint.x * parent.rect.width, dropPoint.y * parent.rect.height);
        LeanTween.value(rect.gameObject, rect.anchoredPosition, localPosition, 0.2f)
          .setOnUpdate((Vector2 val) => rect.anchoredPosition = val )
          .setEaseInSine();
        
    }

    [Rpc(SendTo.Server)]
    public void NotifyServerOfFlipRpc(ulong sender) {
        if (NetworkManager == null || !NetworkManager.IsListening) {
            return;
        }
        NotifyClientsOfFlipRpc(sender);
    }

    [Rpc(SendTo.ClientsAndHost)]
    public void NotifyClientsOfFlipRpc(ulong sender) {
        if (NetworkManager == null || !NetworkManager.IsListening) {
            return;
        }
        Debug.Log(sender.ToString() + " flipped card " + cardName.Value.ToString());
        // Every peer toggles its local view, and the server's SetHidden also writes the shared
        // isHidden.
        SetHidden(!isHidden.Value);
    }

    private void Update() {
        // Right-click flips only while this client holds the drag.
        if (Input.GetMouseButtonDown(1) && _isItMeDragging) {
            NotifyServerOfFlipRpc(NetworkManager.Singleton.LocalClientId);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Another client holds the card, so this pointer's input is ignored.
        if(isSelected.Value && !_isItMeDragging) {
            return;
        }
        _isItMeDragging = true;
        
        // Move the card to the front of the canvas
        transform.SetAsLastSibling();

        NotifyServerOfDragRpc(NetworkManager.Singleton.LocalClientId);

        // Keeps the grab point under the cursor instead of snapping the card's pivot to it.
        _offset = transform.position - Input.mousePosition;
        _startPosition = transform.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isSelected.Value && !_isItMeDragging) {
            return;
        }
        
        // Set the dragged card's position to the mouse position
        transform.position = Input.mousePosition + _offset;
        // Runs only when the pointer crosses the player-area border. Leaving the area hides the
        // card, and the zero-point Rpc moves other peers' copies to this player's board slot.
        if (wasLastOnBoard != _gameHandler.areaPlayer.isMouseInsideArea) {
            Debug.Log(wasLastOnBoard.ToString() + " / "+_gameHandler.areaPlayer.isMouseInsideArea.ToString());
            wasLastOnBoard = _gameHandler.areaPlayer.isMouseInsideArea;
            SetHidden(!wasLastOnBoard);
            NotifyServerOfDropRpc(NetworkManager.Singleton.LocalClientId, Vector2.zero);
        }
    }
    
    public void OnEndDrag(PointerEventData eventData)
    {
        if (isSelected.Value && !_isItMeDragging) {
            return;
        }
        
        RectTransform rt = (RectTransform)transform.parent;
        RectTransform cardRT = (RectTransform)transform;

        // Stores the position as a fraction of the parent's size, which NotifyClientsOfDropRpc
        // reverses on each peer.
        Vector2 position = new Vector2 (cardRT.anchoredPosition.x / rt.rect.width, cardRT.anchoredPosition.y / rt.rect.height);

        if (_gameHandler.areaPlayer.isMouseInsideArea) {
            NotifyServerOfDropRpc(NetworkManager.Singleton.LocalClientId, Vector2.zero);
            return;
        }

        // Outside both areas, the drop is cancelled with the sentinel point and the card returns
        // to where the drag started.
        if (_gameHandler.areaBoard.isMouseInsideAreaWithOffset(transform.position)) {
            NotifyServerOfDropRpc(NetworkManager.Singleton.LocalClientId, position);
        } else {
            NotifyServerOfDropRpc(NetworkManager.Singleton.LocalClientId, new Vector2(-1337, -1337));
            transform.position = _startPosition;
        }
        _isItMeDragging = false;
    }

    /// <summary>
    /// Sprite 4 is the back. Sprites 0 to 3 follow the first letter found in the order H, S, C, D.
    /// If the name has none of these letters, the sprite is left as it is.
    /// </summary>
    private void SetHidden(bool hidden)
    {
        // Only the server may write the NetworkVariable. Clients change just their local visuals.
        if (NetworkManager.IsServer)
            isHidden.Value = hidden;

        textLeftTop.gameObject.SetActive(!hidden);
        textRightBottom.gameObject.SetActive(!hidden);

        var cardName = this.cardName.Value.ToString();
        if (hidden)
            imageCard.sprite = cardSprites[4];
        else if(cardName.Contains("H"))
            imageCard.sprite = cardSprites[0];
        else if (cardName.Contains("S"))
            imageCard.sprite = cardSprites[1];
        else if (cardName.Contains("C"))
            imageCard.sprite = cardSprites[2];
        else if (cardName.Contains("D"))
            imageCard.sprite = cardSprites[3];
    }
}
