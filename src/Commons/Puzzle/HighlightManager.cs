/*
 * Links draggable puzzle pieces to highlight slots and snaps a piece onto a slot when it is
 * dropped close enough. Pieces are found among children whose names start with a given prefix.
 * Slots are found the same way or by tag, and the links are stored in puzzleToHighlight. Once
 * SetDragDropManager subscribes to drag events, dragging lights at most one nearby slot. Ending
 * the drag snaps the piece to the lit slot, records it and raises OnObjectSnapped, and OnDropped
 * follows every drag end.
 */
namespace Commons.Puzzle
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class HighlightManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it points at whichever instance woke last.
        /// </summary>
        public static HighlightManager Instance;
        DragDropManager dragDropMgr;
        GameObject puzzleParentTransform;
        GameObject hightlightParentTransform;
        /// <summary>
        /// Looked up with GameObject.Find; when empty or unmatched, searches start from this object
        /// instead.
        /// </summary>
        public string puzzleParentTransformName = string.Empty;
        public string hightlightParentTransformName = string.Empty;
        /// <summary>
        /// Name of a child inside each slot that is toggled instead of the slot itself; when empty,
        /// the whole slot object is shown and hidden.
        /// </summary>
        public string highlightChild = string.Empty;
        /// <summary>
        /// World-space distance below which a dragged piece lights a slot.
        /// </summary>
        public float MinHighlightDistance = 1f;
        public EventHandler<EventArgs<DragDropInfo>> OnObjectSnapped;
        /// <summary>
        /// Each piece maps to the slots it may snap to; AddPair replaces a piece's list and
        /// AddHightlights appends to it.
        /// </summary>
        Dictionary<GameObject, List<GameObject>> puzzleToHighlight = new Dictionary<GameObject, List<GameObject>>();
        /// <summary>
        /// Maps each slot to the first piece snapped onto it; entries are added on snap and cleared
        /// only in Start.
        /// </summary>
        Dictionary<GameObject, GameObject> busySlots = new Dictionary<GameObject, GameObject>();
        List<GameObject> snappedPuzzles = new List<GameObject>();

        public event EventHandler<EventArgs<DragDropInfo>> OnDropped;

        private void Awake()
        {
            Instance = this;
        }

        public void AddPuzzleToHighlightByTag(string puzzleNameBegin, string highlightTag)
        {
            // Uses the puzzle parent resolved so far without repeating the name lookup, and keeps
            // pieces whose names end in Ph.
            GameObject puzzleSearchStart = this.GetPuzzleSearchStart();
            var puzzles = GetPuzzles(puzzleSearchStart, puzzleNameBegin);

            // Slots are found across the whole scene by tag, not under a parent.
            var highlights = GameObject.FindGameObjectsWithTag(highlightTag).Select(i => i.transform).ToList();
            if (!highlights.Any())
            {
                Debug.LogError("AddPuzzleToHighlightByTag highlight not found highlightTag = " + highlightTag);
                return;
            }

            AddHightlights(puzzles, highlights);
        }

        public void AddPuzzleToHighlight(string puzzleNameBegin, string highlightNameBegin)
        {
            // Both parents are looked up again on every call; a name that matches nothing leaves
            // the parent null, and the search falls back to this object.
            if (this.puzzleParentTransformName.Any())
            {
                this.SetParentTransform();
            }

            if (this.hightlightParentTransformName.Any())
            {
                this.SetParentHightlightTransform();
            }

            GameObject puzzleSearchStart = this.GetPuzzleSearchStart();
            GameObject hightSearchStart = this.gameObject;

            if (this.hightlightParentTransform != null)
            {
                hightSearchStart = this.hightlightParentTransform;
            }

            AddPuzzleToHighlight(puzzleSearchStart, hightSearchStart, puzzleNameBegin, highlightNameBegin);
        }

        private GameObject GetPuzzleSearchStart()
        {
            GameObject puzzleSearchStart = this.gameObject;
            if (this.puzzleParentTransform != null)
            {
                puzzleSearchStart = this.puzzleParentTransform;
            }

            return puzzleSearchStart;
        }

        private void AddPuzzleToHighlight(GameObject puzzleSearchStart, GameObject hightSearchStart, string puzzleNameBegin, string highlightNameBegin)
        {
            // Children ending in Ph are skipped; an empty result is only logged, and the slot
            // lookup still runs.
            var puzzles = GetPuzzles(puzzleSearchStart, puzzleNameBegin).Where(i => !i.name.EndsWith("Ph")).ToList();
            if (!puzzles.Any())
            {
                Debug.LogError("AddPuzzleToHighlight !puzzles.Any() puzzleNameBegin = " + puzzleNameBegin);
            }

            var highlights = hightSearchStart.transform.GetChildrenByNameStart(highlightNameBegin);
            if (!highlights.Any())
            {
                Debug.LogError("AddPuzzleToHighlight highlight not found highlightNameBegin = " + highlightNameBegin);
                return;
            }

            this.AddHightlights(puzzles, highlights);
        }

        private static List<Transform> GetPuzzles(GameObject puzzleSearchStart, string puzzleNameBegin)
        {
            List<Transform> puzzles = puzzleSearchStart.transform.GetChildrenByNameStart(puzzleNameBegin);
            if (!puzzles.Any())
            {
                Debug.LogError("AddPuzzleToHighlight puzzle not found puzzleNameBegin = " + puzzleNameBegin);
                return puzzles;
            }

            return puzzles;
        }

        public void AddPair(Transform puzzle, Transform highlight)
        {
            // Replaces any earlier slot list for this piece with this single slot and hides it at
            // once.
            this.puzzleToHighlight[puzzle.gameObject] = new List<GameObject>();
            this.puzzleToHighlight[puzzle.gameObject].Add(highlight.gameObject);
            this.ShowHighlight(highlight.gameObject, false);

            // The slot's AlphaChanger stays off until a piece snaps onto it.
            if (highlight.GetComponent<Commons.Effects.AlphaChanger>() != null)
            {
                highlight.GetComponent<Commons.Effects.AlphaChanger>().enabled = false;
            }
        }

        private void AddHightlights(List<Transform> puzzles, List<Transform> highs)
        {
            foreach (var puzzle in puzzles)
            {
                foreach (var high in highs)
                {
                    // Every piece gets every slot, so n pieces and m slots give n×m links;
                    // repeating a call appends duplicate entries.
                    if (!this.puzzleToHighlight.ContainsKey(puzzle.gameObject))
                    {
                        this.puzzleToHighlight[puzzle.gameObject] = new List<GameObject>();
                    }

                    this.puzzleToHighlight[puzzle.gameObject].Add(high.gameObject);
                    // Only the highlight child is hidden here; when highlightChild is empty, the
                    // slot itself stays visible.
                    if (this.highlightChild.Any())
                    {
                        high.Find(this.highlightChild).gameObject.SetActive(false);
                    }

                    if (high.GetComponent<Commons.Effects.AlphaChanger>() != null)
                    {
                        high.GetComponent<Commons.Effects.AlphaChanger>().enabled = false;
                    }
                }
            }
        }

        public void SetDragDropManager(DragDropManager mgr)
        {
            this.dragDropMgr = mgr;
            // Each call adds the handlers again, so calling it twice makes every drag event run
            // twice.
            this.dragDropMgr.OnObjectDragged += this.OnObjectDragged;
            this.dragDropMgr.OnObjectDraggEnded += this.OnObjectDraggEnded;
        }

        private void OnObjectDragged(object sender, EventArgs<GameObject> obj)
        {
            if (this.puzzleToHighlight.ContainsKey(obj.Value))
            {
                var highSlots = this.puzzleToHighlight[obj.Value];
                // A piece being dragged is no longer snapped until it is dropped on a lit slot.
                this.snappedPuzzles.Remove(obj.Value);
                // All of this piece's slots go dark first, so a slot lit on an earlier drag frame
                // turns off once the piece moves away.
                highSlots.ForEach(i =>
                    {
                        this.ShowHighlight(i, false);
                    });

                // Slots are checked in list order and the first one in range wins: with distances
                // 0.8 then 0.4 and a limit of 1, only the first is lit.
                foreach (var high in highSlots)
                {
                    // The positions convert to Vector2, so z is ignored.
                    var dist = Vector2.Distance(high.transform.position, obj.Value.transform.position);
                    bool isShow = dist < this.MinHighlightDistance;
                    this.ShowHighlight(high, isShow);
                    if (isShow)
                    {
                        break;
                    }
                }
            }
        }

        private void OnObjectDraggEnded(object sender, EventArgs<GameObject> obj)
        {
            if (this.puzzleToHighlight.ContainsKey(obj.Value))
            {
                var highSlots = this.puzzleToHighlight[obj.Value];
                foreach (var highSlot in highSlots)
                {
                    // The target slot is the one whose highlightChild is active, which the drag
                    // handler set; this lookup needs highlightChild to name an existing child.
                    if (highSlot.transform.Find(this.highlightChild).gameObject.activeInHierarchy)
                    {
                        // One snapped piece per parent name: a piece already snapped under the
                        // same parent name is moved down 50 units, loses its back child and is
                        // unsnapped.
                        string puzzleParentName = obj.Value.transform.parent.name;
                        GameObject prevPuzzle = snappedPuzzles.Where(i => i.transform.parent.name == puzzleParentName).FirstOrDefault();
                        if (prevPuzzle != null)
                        {
                            var pos = prevPuzzle.transform.position;
                            pos.y -= 50;
                            prevPuzzle.transform.position = pos;
                            var back = prevPuzzle.transform.Find("back");
                            if (back != null)
                            {
                                back.gameObject.SetActive(false);
                            }

                            snappedPuzzles.Remove(prevPuzzle);
                        }

                        if (!this.busySlots.ContainsKey(highSlot))
                        {
                            this.busySlots.Add(highSlot, obj.Value);
                        }

                        snappedPuzzles.Add(obj.Value);

                        obj.Value.transform.position = highSlot.transform.position;
                        this.ShowHighlight(highSlot, false);

                        if (this.OnObjectSnapped != null)
                        {
                            OnObjectSnapped(this, new EventArgs<DragDropInfo>(new DragDropInfo() { puzzle = obj.Value, highlight = highSlot }));
                        }

                        if (highSlot.GetComponent<Commons.Effects.AlphaChanger>() != null)
                        {
                            highSlot.GetComponent<Commons.Effects.AlphaChanger>().enabled = true;
                        }

                        // Stop at the first lit slot, so a piece snaps to one slot at most.
                        break;
                    }
                }
            }

            // Raised for every drag end, snapped or not, including objects with no slots;
            // highlight is always null here.
            if (this.OnDropped != null)
            {
                OnDropped(this, new EventArgs<DragDropInfo>(new DragDropInfo() { puzzle = obj.Value, highlight = null }));
            }
        }

        public bool IsSnapped(GameObject puzzle)
        {
            return this.snappedPuzzles.Contains(puzzle);
        }

        private void ShowHighlight(GameObject high, bool active)
        {
            // Any() on a string is true when it has at least one character.
            if (this.highlightChild.Any())
            {
                high.transform.Find(this.highlightChild).gameObject.SetActive(active);
            }
            else
            {
                high.SetActive(active);
            }
        }

        private void Start()
        {
            // Clears the snap state and resolves only the puzzle parent; the highlight parent is
            // resolved in AddPuzzleToHighlight.
            this.busySlots.Clear();
            this.snappedPuzzles.Clear();
            this.SetParentTransform();
        }

        private void SetParentTransform()
        {
            if (this.puzzleParentTransformName.Any())
            {
                this.puzzleParentTransform = GameObject.Find(this.puzzleParentTransformName);
            }
        }

        private void SetParentHightlightTransform()
        {
            if (this.hightlightParentTransformName.Any())
            {
                this.hightlightParentTransform = GameObject.Find(this.hightlightParentTransformName);
            }
        }

        void Update()
        {

        }

        /// <summary>
        /// Payload for OnObjectSnapped and OnDropped.
        /// </summary>
        public class DragDropInfo
        {
            public GameObject puzzle;
            public GameObject highlight;
        }
    }
}
