/*
 * Tests dragging puzzle pieces and highlighting and snapping them into slots on a board. Piece and
 * Manager build tagged colliders and a DragDropManager alongside a LeanTouch component and the
 * main camera. Board and Slot add a HighlightManager and slots with a light child under an object
 * named board. Drag and Input.SetMouse play the part of the player's touch.
 */
using System.Collections.Generic;
using Commons;
using Commons.Puzzle;
using Lean;
using UnityEngine;
using Xunit;

public class PuzzleTests : Scene
{
    GameObject Piece(string name, float x, float y, Transform parent, string tag = "puzzle")
    {
        var piece = Make(name, x, y, parent);
        piece.tag = tag;
        // The BoxCollider2D is what a press hits, and the tag must be one of the manager's
        // objectsTags for the piece to be draggable.
        piece.AddComponent<BoxCollider2D>();
        return piece;
    }

    DragDropManager Manager(params string[] tags)
    {
        MainCamera();
        Make("input").AddComponent<LeanTouch>();
        var manager = Make("dragDrop").AddComponent<DragDropManager>();
        manager.objectsTags = tags;
        return manager;
    }

    [Fact]
    public void DragMovesATaggedPieceAndAListItemBringsItsPiece()
    {
        var piece = Piece("piece", -2, -3, null);
        var star = Piece("star", -4, -3, null);
        // A list item tagged dragable_list_item shares the name star with a puzzle piece, and
        // dragging it is expected to move that piece.
        Piece("star", 3, 3, null, "dragable_list_item");
        var manager = Manager("puzzle", "dragable_list_item");
        var events = new List<string>();
        manager.OnDragStarted += (s, e) => events.Add("started " + e.Value.name);
        manager.OnObjectDragged += (s, e) => events.Add("dragged " + e.Value.name);
        manager.OnObjectDraggEnded += (s, e) => events.Add("ended " + e.Value.name);
        Frames(1);

        Drag(-2, -3, -1, -2);
        Assert.Equal(new Vector3(-1, -2), piece.transform.position);
        // Each drag raises started, dragged and ended once, in that order, for the moved piece.
        Assert.Equal(new[] { "started piece", "dragged piece", "ended piece" }, events);

        Drag(3, 3, 3, 4);
        // The piece brought by the list item ends at the drop point with z set to -1.
        Assert.Equal(new Vector3(3, 4, -1), star.transform.position);
    }

    [Fact]
    public void DragSkipsWhatTheOwnerRejects()
    {
        var piece = Piece("piece", -2, -3, null);
        var manager = Manager("puzzle");
        // An owner whose CanBeDragged returns false must stop the drag before OnDragStarted fires
        // and leave the piece in place.
        manager.owner = new Rejecting();
        var started = false;
        manager.OnDragStarted += (s, e) => started = true;
        Frames(1);
        Drag(-2, -3, -1, -3);
        Assert.False(started);
        Assert.Equal(new Vector3(-2, -3), piece.transform.position);
    }

    class Rejecting : DragDropManager.IOwner
    {
        public bool CanBeDragged(GameObject obj)
        {
            return false;
        }
    }

    HighlightManager Board(DragDropManager manager)
    {
        // Board and Slot look up the board by name, so a test must make it before calling them.
        var board = GameObject.Find("board");
        var highlights = board.AddComponent<HighlightManager>();
        highlights.highlightChild = "light";
        highlights.SetDragDropManager(manager);
        return highlights;
    }

    Transform Slot(string name, float x, float y)
    {
        var slot = Make(name, x, y, GameObject.Find("board").transform);
        Make("light", x, y, slot.transform);
        return slot.transform;
    }

    [Fact]
    public void NearSlotLightsAndDropSnapsThePiece()
    {
        var board = Make("board");
        var piece = Piece("hatA", -2, -3, Make("hats", 0, 0, board.transform).transform);
        var slot = Slot("slotA", 2, -3);
        var highlights = Board(Manager("puzzle"));
        highlights.AddPuzzleToHighlight("hatA", "slotA");
        var snapped = new List<GameObject>();
        var dropped = 0;
        highlights.OnObjectSnapped += (s, e) => snapped.Add(e.Value.highlight);
        highlights.OnDropped += (s, e) => dropped++;
        Frames(1);

        // A drop at (-1, -3), 3 units from the slot, counts as a drop but does not snap.
        Drag(-2, -3, -1, -3);
        Assert.Equal(1, dropped);
        Assert.Empty(snapped);

        Input.SetMouse(ToScreen(-1, -3), true);
        Frames(1);
        // Holding the press while moving to (1.5, -3), half a unit from the slot at (2, -3), must
        // light the slot before any release.
        Input.SetMouse(ToScreen(1.5f, -3), true);
        Frames(1);
        Assert.True(slot.Find("light").gameObject.activeSelf);
        // Releasing there snaps the piece to the slot's position, turns the light off and counts a
        // second drop.
        Input.SetMouse(ToScreen(1.5f, -3), false);
        Frames(1);
        Assert.Equal(new[] { slot.gameObject }, snapped);
        Assert.True(highlights.IsSnapped(piece));
        Assert.Equal(slot.position, piece.transform.position);
        Assert.False(slot.Find("light").gameObject.activeSelf);
        Assert.Equal(2, dropped);

        // Dragging the piece out of the slot unsnaps it.
        Drag(2, -3, -1, -3);
        Assert.False(highlights.IsSnapped(piece));
    }

    [Fact]
    public void OnlyOneSnappedPieceIsKeptPerParent()
    {
        var board = Make("board");
        var hats = Make("hats", 0, 0, board.transform).transform;
        var hatA = Piece("hatA", -2, -3, hats);
        Make("back", -2, -3, hatA.transform);
        var hatB = Piece("hatB", -2, 0, hats);
        var shoe = Piece("shoeA", -2, 3, Make("shoes", 0, 0, board.transform).transform);
        Slot("slotA", 2, -3);
        Slot("slotB", 2, 0);
        Slot("slotC", 2, 3).gameObject.tag = "shoeSlot";
        var highlights = Board(Manager("puzzle"));
        highlights.AddPuzzleToHighlight("hatA", "slotA");
        highlights.AddPuzzleToHighlight("hatB", "slotB");
        // The shoe matches any slot tagged shoeSlot instead of one slot by name.
        highlights.AddPuzzleToHighlightByTag("shoeA", "shoeSlot");
        Frames(1);

        Drag(-2, -3, 2, -3);
        Drag(-2, 3, 2, 3);
        // Snapping hatB while hatA, under the same hats parent, is snapped must unsnap hatA, move
        // it to y -53 and hide its back child. The shoe, under another parent, stays snapped.
        Drag(-2, 0, 2, 0);
        Assert.False(highlights.IsSnapped(hatA));
        Assert.Equal(-53f, hatA.transform.position.y);
        Assert.False(hatA.transform.Find("back").gameObject.activeSelf);
        Assert.True(highlights.IsSnapped(hatB));
        Assert.True(highlights.IsSnapped(shoe));
    }
}
