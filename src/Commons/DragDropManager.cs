/*
 * Lets the player drag registered objects with touch input, driven by global LeanTouch finger and
 * drag events. On finger down it hit-tests the registered objects and picks what to drag: a list
 * item stands in for the puzzle piece with the same name, while a puzzle piece is dragged itself.
 * Drag events then move the chosen object by the world-space delta. The start, each move and the
 * end of a drag are reported through the three event handler fields, and an optional owner can
 * veto dragging per object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lean;
using UnityEngine;

namespace Commons
{
    public class DragDropManager : MonoBehaviour
    {
        public string[] objectsTags;
        private readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// When set, CanBeDragged is consulted both when choosing the object on finger down and on
        /// every drag step; when null, every registered object can be dragged.
        /// </summary>
        public IOwner owner;
        private GameObject dragged;
        public System.EventHandler<EventArgs<GameObject>> OnObjectDragged;
        public System.EventHandler<EventArgs<GameObject>> OnObjectDraggEnded;
        public System.EventHandler<EventArgs<GameObject>> OnDragStarted;
        public GameObject Dragged
        {
            get
            {
                return dragged;
            }
        }
        private Vector3 dragValue;
        private Dictionary<string, GameObject> puzzles;
        private CameraHelper cameraHelper;
        public interface IOwner
        {
            bool CanBeDragged(GameObject obj);
        }

        private void Awake()
        {
            // Maps every object tagged "puzzle" by name, so list items can be resolved to their
            // piece; ToDictionary throws if two such objects share a name.
            puzzles =
                GameObject.FindGameObjectsWithTag("puzzle")
                    .ToDictionary(i => i.name, i => i);
        }

        private void Start()
        {
            cameraHelper = new CameraHelper();

            foreach (var tag in objectsTags)
            {
                if (string.IsNullOrEmpty(tag)) continue;
                var arr = GameObject.FindGameObjectsWithTag(tag);
                var containers = arr.ToList();
                containers.ForEach(i => { this.AddDragable(i); });
            }
            if (LeanTouch.Instance == null)
            {
               Debug.LogError("LeanTouch.Instance is null!");
            } 

            Debug.Log("DragDropManager started objects.Count = " + objects.Count);

        }

        public void AddDragable(GameObject obj)
        {
            // The object is registered either way; the log only warns that the finger-down hit
            // test expects a collider.
            if (obj.GetComponent<BoxCollider2D>() == null)
            {
                Debug.LogError("component " + obj.name + " has no BoxCollider2D!");
            }

            objects.Add(obj);
        }

        //Events

        protected virtual void OnEnable()
        {
            LeanTouch.OnFingerDown += OnFingerDown;
            LeanTouch.OnFingerUp += OnFingerUp;
            LeanTouch.OnDrag += OnDrag;
        }

        protected virtual void OnDisable()
        {
            LeanTouch.OnDrag -= OnDrag;
            LeanTouch.OnFingerDown -= OnFingerDown;
            LeanTouch.OnFingerUp -= OnFingerUp;
        }

        private void OnFingerUp(LeanFinger finger)
        {
            // dragged is not cleared here, so it keeps pointing at the last object until the next
            // finger down resets it.
            if (dragged != null && OnObjectDraggEnded != null)
            {
                OnObjectDraggEnded(this, new EventArgs<GameObject>(dragged));
            }
        }

        private void OnFingerDown(LeanFinger finger)
        {
            var pos = Camera.main.ScreenToWorldPoint(finger.ScreenPosition);
            var touchPos = new Vector2(pos.x, pos.y);
            // Cleared first, so a touch that hits nothing leaves no object dragged.
            dragged = null;

            foreach (var go in objects)
            {
                if (owner != null && !owner.CanBeDragged(go)) continue;
                var coll = go.GetComponent<Collider2D>();
                // OverlapPoint returns a single collider at the point, so among overlapping
                // objects only the one it returns counts as hit.
                if (coll == Physics2D.OverlapPoint(touchPos))
                {
                    if (go.tag == "dragable_list_item")
                    {
                        if (!puzzles.Keys.Contains(go.name))
                        {
                            Debug.LogError("puzzles.Keys do not have " + go.name);
                            // A list item without a matching piece ends the handler early, so no
                            // drag starts and OnDragStarted is not raised.
                            return;
                        }
                        var draggingPos = go.transform.position;
                        // Moves the piece onto the list item's position with z set to -1 before
                        // the drag begins.
                        draggingPos.z = -1;
                        dragged = puzzles[go.name];
                        dragged.transform.position = draggingPos;
                        break;
                    }
                    if (go.tag == "puzzle")
                    {
                        dragged = go;
                        break;
                    }
                }
            }

            if (dragged != null && OnDragStarted != null)
            {
                OnDragStarted(this, new EventArgs<GameObject>(dragged));
            }
            Debug.Log("OnFingerDown end  dragged = " + dragged);
        }

        public void OnDrag(Vector2 pixels)
        {
            // Drag deltas are ignored when no object was picked or when the owner now refuses it.
            if (dragged == null) return;
            if (owner != null && !owner.CanBeDragged(dragged)) return;

            if (LeanTouch.Fingers.Any())
            {

                // Converts the pixel delta into a world delta and zeroes z, so the object keeps
                // the depth it had on finger down.
                dragValue = CameraHelper.Instance.GetWorldDelta(pixels);
                dragValue.z = 0;
                dragged.transform.position = dragged.transform.position.MoveBy(dragValue);

                if(OnObjectDragged != null){
                    OnObjectDragged(this, new EventArgs<GameObject>(dragged));
                }
            }
        }

        private void Update()
        {
            // Each press of Space moves the camera one unit along negative x.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                Camera.main.transform.position = Camera.main.transform.position - new Vector3(1f, 0f,0f);
            }
        }

    }
}
