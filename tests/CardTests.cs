/*
 * These xUnit tests build a two-player table for each test instance, deal cards with Table.Deal
 * and drive Card by setting the mouse position and calling its Rpcs directly. A call with client
 * id 1 stands for another player acting. Setting NetworkManager.Singleton.IsServer to false makes
 * the test play a client receiving the host's call. Each test builds its own table, but Input is
 * static, so a value one test sets carries into later tests.
 */
using Unity.Netcode;
using UnityEngine;
using Xunit;

// Table.Build: canvas centre at (960, 540), player's area at y 40 to 240, board at y 390 to 990.
public class CardTests
{
    readonly GameHandler gameHandler = Table.Build(2);

    /// <summary>
    /// Deals the card at local (0, -400), which is world (960, 140). It then presses 10 right of
    /// and 10 above the card's centre, inside the player's area, and later drags keep that (10, 10)
    /// offset.
    /// </summary>
    static Card PickUp(string name)
    {
        var card = Table.Deal(name, 0, new Vector3(0, -400, 0));
        Input.mousePosition = new Vector3(970, 150, 0);
        card.OnBeginDrag(null);
        return card;
    }

    static void DragTo(Card card, float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        card.OnDrag(null);
    }

    [Fact]
    public void DealShowsTheRankAndSuitAtItsPoint()
    {
        var card = Table.Deal("S10", 0, new Vector3(100, -400, 0));

        Assert.Equal("10", card.textLeftTop.text);
        Assert.Equal("10", card.textRightBottom.text);
        Assert.Equal("Spades", card.imageCard.sprite.name);
        // The local point (100, -400) plus the canvas centre (960, 540) gives (1060, 140).
        Assert.Equal(new Vector3(1060, 140, 0), card.transform.position);
    }

    [Fact]
    public void PickUpSelectsAndScalesButNotACardAnotherPlayerHolds()
    {
        var card = PickUp("HA");
        Assert.True(card.isSelected.Value);
        Assert.Equal(Vector3.one * 1.2f, card.transform.localScale);

        var held = Table.Deal("D2", 1, new Vector3(200, -400, 0));
        // Client 1 starts dragging D2, so the local drag is expected to leave it where it was
        // dealt: (200, -400) plus (960, 540) gives (1160, 140).
        held.NotifyServerOfDragRpc(1);
        held.OnBeginDrag(null);
        DragTo(held, 1200, 700);
        Assert.Equal(new Vector3(1160, 140, 0), held.transform.position);
    }

    [Fact]
    public void DragFollowsTheMouseAndShowsTheBackOutsideThePlayersArea()
    {
        var card = PickUp("C5");
        DragTo(card, 1010, 700);
        // Mouse (1010, 700) minus the (10, 10) offset puts the card at (1000, 690), above the
        // player's area, so the back shows and the corner text hides.
        Assert.Equal(new Vector3(1000, 690, 0), card.transform.position);
        Assert.Equal("Back", card.imageCard.sprite.name);
        Assert.False(card.textLeftTop.gameObject.activeSelf);

        DragTo(card, 970, 150);
        Assert.Equal("Clubs", card.imageCard.sprite.name);
        Assert.True(card.textRightBottom.gameObject.activeSelf);
    }

    [Fact]
    public void DropStaysOnTheBoardGoesBackElsewhereAndMovesForAnotherPlayer()
    {
        var card = PickUp("HA");
        DragTo(card, 1450, 820);
        card.OnEndDrag(null);
        Assert.False(card.isSelected.Value);
        // Mouse (1450, 820) lies on the board, so the dropped card stays at the mouse less the
        // offset, back at normal scale.
        Assert.Equal(new Vector3(1440, 810, 0), card.transform.position);
        Assert.Equal(Vector3.one, card.transform.localScale);

        var other = PickUp("S3");
        DragTo(other, 970, 310);
        other.OnEndDrag(null);
        // The point (970, 310) is in neither area, since the player's area ends at y 240 and the
        // board starts at 390, so the card returns to its dealt point (960, 140).
        Assert.Equal(new Vector3(960, 140, 0), other.transform.position);

        card.NotifyServerOfDropRpc(1, new Vector2(-0.25f, 0.25f));
        // Another player's drop gives fractions of the 1920 by 1080 canvas: -0.25 and 0.25 become
        // local (-480, 270).
        Assert.Equal(new Vector3(-480, 270, 0), card.transform.localPosition);
        NetworkManager.Singleton.IsServer = false;
        card.NotifyClientsOfDropRpc(1, Vector2.zero);
        // Playing a client, the host's drop call for player 1 is expected to move the card onto
        // board slot 1.
        Assert.Equal(gameHandler.boardSlots[1].transform.position, card.transform.position);
    }

    [Fact]
    public void RightClickWhileDraggingFlipsTheCard()
    {
        var card = Table.Deal("D7", 0, new Vector3(0, -400, 0));
        // A right click while the card is not being dragged must leave it face up. After
        // OnBeginDrag, the same click turns it face down.
        Input.buttonDown = 1;
        card.gameObject.SendMessage("Update");
        Assert.False(card.isHidden.Value);

        card.OnBeginDrag(null);
        card.gameObject.SendMessage("Update");
        Assert.Equal("Back", card.imageCard.sprite.name);

        NetworkManager.Singleton.IsServer = false;
        // Playing a client, the host's flip call from client 1 turns the card face up again.
        card.NotifyClientsOfFlipRpc(1);
        Assert.Equal("Diamonds", card.imageCard.sprite.name);
    }
}
