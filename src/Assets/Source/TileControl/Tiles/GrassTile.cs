/*
 * Tile that shows a random subset of its scenery children. On Start, after the shared connection
 * and edge-point setup, it hides every child of environmentChilds. It then activates maxChilds of
 * them, chosen at random without repeats, and destroys the rest, so each grass tile instance gets
 * its own arrangement.
 */
using Assets.Source.TileControl.Base;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Source.TileControl.Tiles {
    public class GrassTile : BaseTile {
        public Transform environmentChilds;
        public int maxChilds = 5;
        public List<Transform> inactiveChilds = new List<Transform>();
        public List<Transform> activeChilds = new List<Transform>();

        public void Awake() {
            initializeCustomMono();
        }

        public void Start() {
            initializeTile();
        }

        protected override void initializeTile() {
            initializeConnectionPoint();
            sendReference(edgePoint);
            findAllChilds();
            setupAllChilds();
            destroyInactiveChilds();
        }

        protected void findAllChilds() {
            // Every child becomes a candidate and is hidden, so only the picks made next end up
            // visible.
            foreach (Transform child in environmentChilds) {
                inactiveChilds.Add(child);
                if (child.gameObject.activeSelf)
                    child.gameObject.SetActive(false);
            }
        }

        protected void setupAllChilds() {
            for (int i = 0; i < maxChilds; i++) {
                // Every child left is equally likely: with 4 left the index is 0 to 3. maxChilds
                // must not exceed the child count or the list empties.
                int id = Random.Range(0, inactiveChilds.Count);
                Transform child = inactiveChilds[id];

                activeChilds.Add(child);
                // Removing the pick keeps the same child from being chosen twice.
                inactiveChilds.RemoveAt(id);

                child.gameObject.SetActive(true);
            }
        }

        protected void destroyInactiveChilds() {
            // Children that were not picked are destroyed at once with DestroyImmediate rather
            // than at the end of the frame.
            for (int i = 0; i < inactiveChilds.Count; i++)
                DestroyImmediate(inactiveChilds[i].gameObject);
        }
    }
}
